/*
 * Exposes ObrovoPoint records through the base service methods, backed by an IObrovoPointDAL
 * resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class ObrovoPointService : BaseService<ObrovoPoint>, IObrovoPointService
    {
        /// <summary>
        /// Initialized before the base constructor calls SetDal.
        /// </summary>
        private IObrovoPointDAL ObrovoPointDAL = Container.Resolve<IObrovoPointDAL>();
        public override void SetDal()
        {
            Dal = ObrovoPointDAL;
        }
    }
}
