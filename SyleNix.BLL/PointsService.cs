/*
 * Handles pump-station and pipe-gallery point records, sending every inherited base operation
 * through an IPointsDAL resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 泵站管廊点位服务
    /// </summary>
    public class PointsService : BaseService<Points>, IPointsService
    {
        /// <summary>
        /// Resolved before the base constructor calls SetDal.
        /// </summary>
        private IPointsDAL PointsDAL = Container.Resolve<IPointsDAL>();
        public override void SetDal()
        {
            Dal = PointsDAL;
        }
    }
}
