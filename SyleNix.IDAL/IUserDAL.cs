using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    public interface IUserDAL : IBaseDAL<User>
    {
    }
}
