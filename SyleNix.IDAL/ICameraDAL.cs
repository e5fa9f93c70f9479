using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to CameraDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface ICameraDAL : IBaseDAL<Camera>
    {
    }
}
