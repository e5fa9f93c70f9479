/*
 * Exposes Infrared records through the base service methods, with an IInfraredDAL from Container
 * set as Dal.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class InfraredService : BaseService<Infrared>, IInfraredService
    {
        /// <summary>
        /// Ready before the base constructor calls SetDal.
        /// </summary>
        private IInfraredDAL InfraredDAL = Container.Resolve<IInfraredDAL>();
        public override void SetDal()
        {
            Dal = InfraredDAL;
        }
    }
}
