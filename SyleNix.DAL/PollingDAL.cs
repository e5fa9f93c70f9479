/*
 * Polling data access; every operation is inherited from BaseDAL<Polling>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class PollingDAL : BaseDAL<Polling>, IPollingDAL
    {
    }
}
