using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    public interface IinfraredService : IBaseService<Infrared>
    {
    }
}
