/*
 * InfraredLog data access; every operation is inherited from BaseDAL<InfraredLog>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class InfraredLogDAL : BaseDAL<InfraredLog>,  IInfraredLogDAL
    {
    }
}
