/*
 * MethaneLog data access; every operation is inherited from BaseDAL<MethaneLog>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class MethaneLogDAL : BaseDAL<MethaneLog>, IMethaneLogDAL
    {
    }
}
