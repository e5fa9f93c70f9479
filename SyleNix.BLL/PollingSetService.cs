/*
 * Handles inspection time settings, with each inherited base operation running against an
 * IPollingSetDAL resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 巡检时间设置
    /// </summary>
    public class PollingSetService : BaseService<PollingSet>, IPollingSetService
    {
        /// <summary>
        /// Initialized before the base constructor invokes SetDal, so Dal gets a value.
        /// </summary>
        private IPollingSetDAL PollingSetDAL = Container.Resolve<IPollingSetDAL>();
        public override void SetDal()
        {
            Dal = PollingSetDAL;
        }
    }
}
