/*
 * Camera data access; every operation is inherited from BaseDAL<Camera>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class CameraDAL : BaseDAL<Camera>, ICameraDAL
    {
    }
}
