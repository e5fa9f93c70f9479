/*
 * Handles role and permission records by routing the inherited base operations to an IRoleDAL
 * resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 角色权限业务相关
    /// </summary>
    public class RoleService : BaseService<Role>, IRoleService
    {
        /// <summary>
        /// Resolved before the base constructor calls SetDal.
        /// </summary>
        private IRoleDAL RoleDAL = Container.Resolve<IRoleDAL>();
        public override void SetDal()
        {
            Dal = RoleDAL;
        }
    }
}
