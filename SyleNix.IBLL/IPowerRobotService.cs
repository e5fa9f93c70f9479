using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to PowerRobotService; it adds no members.
    /// </summary>
    public interface IPowerRobotService : IBaseService<PowerRobot>
    {
    }
}
