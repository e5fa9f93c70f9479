using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to PresetPointsDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IPresetPointsDAL : IBaseDAL<PresetPoints>
    {
    }
}
