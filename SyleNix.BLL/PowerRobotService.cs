/*
 * Handles PowerRobot records by setting a Container-resolved IPowerRobotDAL as the Dal used by all
 * inherited base operations.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// PowerRobot相关
    /// </summary>
    public class PowerRobotService : BaseService<PowerRobot>, IPowerRobotService
    {
        /// <summary>
        /// Field initializers run before the base constructor calls SetDal.
        /// </summary>
        private IPowerRobotDAL PowerRobotDAL = Container.Resolve<IPowerRobotDAL>();

        public override void SetDal()
        {
            Dal = PowerRobotDAL;
        }
    }
}
