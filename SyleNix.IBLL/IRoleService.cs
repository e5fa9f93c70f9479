using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to RoleService; it adds no members.
    /// </summary>
    public interface IRoleService : IBaseService<Role>
    {
    }
}
