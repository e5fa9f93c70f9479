/*
 * Exposes PresetPoints records through the base service methods, backed by an IPresetPointsDAL
 * resolved from Container.
 */
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;

namespace SyleNix.BLL
{
    public class PresetPointsService : BaseService<PresetPoints>, IPresetPointsService
    {
        /// <summary>
        /// Set before the base constructor invokes SetDal.
        /// </summary>
        private IPresetPointsDAL presetPointsDAL = Container.Resolve<IPresetPointsDAL>();
        public override void SetDal()
        {
            Dal = presetPointsDAL;
        }
    }
}
