using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to CheckCameraService; it adds no members.
    /// </summary>
    public interface ICheckCameraService : IBaseService<CheckCamera>
    {
    }
}
