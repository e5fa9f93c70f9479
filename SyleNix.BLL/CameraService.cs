/*
 * Serves Camera records through the base add, delete, update and query methods, all routed to an
 * ICameraDAL resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class CameraService : BaseService<Camera>, ICameraService
    {
        private ICameraDAL CameraDAL = Container.Resolve<ICameraDAL>();

        public override void SetDal()
        {
            Dal = CameraDAL;
        }
    }
}
