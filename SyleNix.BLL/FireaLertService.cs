/*
 * Handles fire-alarm records by supplying a Container-resolved IFireaLertDAL as the Dal behind
 * every inherited base operation.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    /// <summary>
    /// 消防报警服务业务
    /// </summary>
    public class FireaLertService : BaseService<FireaLert>, IFireaLertService
    {
        /// <summary>
        /// Resolved before the base constructor runs, so SetDal never assigns null from here.
        /// </summary>
        private IFireaLertDAL FireaLertDAL = Container.Resolve<IFireaLertDAL>();
        public override void SetDal()
        {
            Dal = FireaLertDAL;
        }
    }
}
