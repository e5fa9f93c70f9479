using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to PollingService; it adds no members.
    /// </summary>
    public interface IPollingService : IBaseService<Polling>
    {
    }
}
