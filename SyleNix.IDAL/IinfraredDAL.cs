using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    public interface IinfraredDAL : IBaseDAL<Infrared>
    {
    }
}
