using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to PointsService; it adds no members.
    /// </summary>
    public interface IPointsService : IBaseService<Points>
    {
    }
}
