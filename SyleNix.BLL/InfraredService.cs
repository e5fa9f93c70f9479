using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class InfraredService : BaseService<Infrared>, IinfraredService
    {
        private IinfraredDAL IinfraredDAL = Container.Resolve<IinfraredDAL>();
        public override void SetDal()
        {
            Dal = IinfraredDAL;
        }
    }
}
