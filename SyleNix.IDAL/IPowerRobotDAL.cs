using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to PowerRobotDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IPowerRobotDAL : IBaseDAL<PowerRobot>
    {
    }
}
