/*
 * Role data access; every operation is inherited from BaseDAL<Role>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class RoleDAL : BaseDAL<Role>, IRoleDAL
    {
    }
}
