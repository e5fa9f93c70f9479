/*
 * PowerRobot data access; every operation is inherited from BaseDAL<PowerRobot>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class PowerRobotDAL : BaseDAL<PowerRobot>, IPowerRobotDAL
    {
    }
}
