/*
 * Methane data access; every operation is inherited from BaseDAL<Methane>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class MethaneDAL : BaseDAL<Methane>, IMethaneDAL
    {
    }
}
