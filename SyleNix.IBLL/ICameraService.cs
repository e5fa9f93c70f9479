using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to CameraService; it adds no members.
    /// </summary>
    public interface ICameraService : IBaseService<Camera>
    {
    }
}
