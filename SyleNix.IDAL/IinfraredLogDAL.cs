using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    public interface IinfraredLogDAL : IBaseDAL<InfraredLog>
    {
    }
}
