/*
 * Exposes ObrovoLog records through the base service methods, with an IObrovoLogDAL from Container
 * as Dal.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class ObrovoLogService: BaseService<ObrovoLog>, IObrovoLogService
    {
        /// <summary>
        /// Set before the base constructor invokes SetDal.
        /// </summary>
        private IObrovoLogDAL ObrovoLogDAL = Container.Resolve<IObrovoLogDAL>();
        public override void SetDal()
        {
            Dal = ObrovoLogDAL;
        }
    }
}
