using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    public interface IObrovoPointServive : IBaseService<ObrovoPoint>
    {
    }
}
