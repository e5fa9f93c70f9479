/*
 * Points data access; every operation is inherited from BaseDAL<Points>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class PointsDAL : BaseDAL<Points>, IPointsDAL
    {
    }
}
