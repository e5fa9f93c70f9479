using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to CheckCameraDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface ICheckCameraDAL : IBaseDAL<CheckCamera>
    {
    }
}
