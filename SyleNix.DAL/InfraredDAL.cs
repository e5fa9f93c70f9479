/*
 * Infrared data access; every operation is inherited from BaseDAL<Infrared>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class InfraredDAL : BaseDAL<Infrared>, IInfraredDAL
    {
    }
}
