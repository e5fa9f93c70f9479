using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class ObrovoPointServive : BaseService<ObrovoPoint>, IObrovoPointServive
    {
        private IObrovoPointDAL ObrovoPointDAL = Container.Resolve<IObrovoPointDAL>();
        public override void SetDal()
        {
            Dal = ObrovoPointDAL;
        }
    }
}
