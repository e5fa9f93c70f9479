using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to MethaneService; it adds no members.
    /// </summary>
    public interface IMethaneService : IBaseService<Methane>
    {
    }
}
