using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to RoleDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IRoleDAL : IBaseDAL<Role>
    {
    }
}
