/*
 * Handles inspection-camera records by plugging a Container-resolved ICheckCameraDAL into the base
 * service's shared operations.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 巡检摄像头相关业务
    /// </summary>
   public class CheckCameraService : BaseService<CheckCamera>, ICheckCameraService
        {
        /// <summary>
        /// Field initializers run before the base constructor calls SetDal, so this is already set
        /// when Dal is assigned.
        /// </summary>
        private ICheckCameraDAL CheckCameraDAL = Container.Resolve<ICheckCameraDAL>();
        public override void SetDal()
        {
            Dal = CheckCameraDAL;
        }
    }
}
