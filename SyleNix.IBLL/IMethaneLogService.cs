using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to MethaneLogService; it adds no members.
    /// </summary>
    public interface IMethaneLogService : IBaseService<MethaneLog>
    {
    }
}
