using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to InfraredLogService; it adds no members.
    /// </summary>
    public interface IInfraredLogService : IBaseService<InfraredLog>
    {
    }
}
