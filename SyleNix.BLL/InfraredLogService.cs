/*
 * Handles infrared detection log records, whose inherited add, delete, update and query calls all
 * go through a Container-resolved IInfraredLogDAL.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 红外检测相关业务
    /// </summary>
    public class InfraredLogService : BaseService<InfraredLog>, IInfraredLogService
    {
        private IInfraredLogDAL InfraredLogDAL = Container.Resolve<IInfraredLogDAL>();
        public override void SetDal()
        {
            // Each inherited write saves through this object right after changing it.
            Dal = InfraredLogDAL;
        }
    }
}
