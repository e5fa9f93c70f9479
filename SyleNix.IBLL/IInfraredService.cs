using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to InfraredService; it adds no members.
    /// </summary>
    public interface IInfraredService : IBaseService<Infrared>
    {
    }
}
