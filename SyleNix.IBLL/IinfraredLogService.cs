using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    public interface IinfraredLogService : IBaseService<InfraredLog>
    {
    }
}
