using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to MethaneDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IMethaneDAL : IBaseDAL<Methane>
    {
    }
}
