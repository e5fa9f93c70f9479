using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to FireaLertService; it adds no members.
    /// </summary>
    public interface IFireaLertService : IBaseService<FireaLert>
    {
    }
}
