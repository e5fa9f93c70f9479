using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to PollingSetService; it adds no members.
    /// </summary>
    public interface IPollingSetService : IBaseService<PollingSet>
    {
    }
}
