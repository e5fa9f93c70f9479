/*
 * PresetPoints data access; every operation is inherited from BaseDAL<PresetPoints>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class PresetPointsDAL : BaseDAL<PresetPoints>, IPresetPointsDAL
    {
    }
}
