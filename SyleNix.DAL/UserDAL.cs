/*
 * User data access; every operation is inherited from BaseDAL<User>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class UserDAL : BaseDAL<User>, IUserDAL
    {
    }
}
