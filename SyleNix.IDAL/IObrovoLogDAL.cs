using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to ObrovoLogDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IObrovoLogDAL : IBaseDAL<ObrovoLog>
    {
    }
}
