using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to ObrovoLogService; it adds no members.
    /// </summary>
    public interface IObrovoLogService : IBaseService<ObrovoLog>
    {
    }
}
