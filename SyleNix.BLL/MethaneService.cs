/*
 * Handles methane detection records by routing every inherited base operation to an IMethaneDAL
 * resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 甲烷检测相关服务
    /// </summary>
    public class MethaneService : BaseService<Methane>, IMethaneService
    {
        /// <summary>
        /// Initialized ahead of the base constructor, which calls SetDal.
        /// </summary>
        private IMethaneDAL MethaneDAL = Container.Resolve<IMethaneDAL>();
        public override void SetDal()
        {
            Dal = MethaneDAL;
        }
    }
}
