/*
 * PollingSet data access; every operation is inherited from BaseDAL<PollingSet>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class PollingSetDAL : BaseDAL<PollingSet>, IPollingSetDAL
    {
    }
}
