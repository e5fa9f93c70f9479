/*
 * Handles inspection records by giving the base service a Container-resolved IPollingDAL for all
 * its add, delete, update and query calls.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 巡检服务业务
    /// </summary>
    public class PollingService : BaseService<Polling>, IPollingService
    {
        /// <summary>
        /// Ready before SetDal runs.
        /// </summary>
        private IPollingDAL PollingDAL = Container.Resolve<IPollingDAL>();
        public override void SetDal()
        {
            Dal = PollingDAL;
        }
    }
}
