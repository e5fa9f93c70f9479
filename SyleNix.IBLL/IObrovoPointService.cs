using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to ObrovoPointService; it adds no members.
    /// </summary>
    public interface IObrovoPointService : IBaseService<ObrovoPoint>
    {
    }
}
