/*
 * Exposes MethaneLog records through the base service methods, backed by an IMethaneLogDAL
 * resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class MethaneLogService : BaseService<MethaneLog>, IMethaneLogService
    {
        /// <summary>
        /// Assigned before SetDal runs in the base constructor.
        /// </summary>
        private IMethaneLogDAL MethaneLogDAL = Container.Resolve<IMethaneLogDAL>();
        public override void SetDal()
        {
            Dal = MethaneLogDAL;
        }
    }
}
