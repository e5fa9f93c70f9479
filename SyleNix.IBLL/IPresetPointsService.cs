using SyleNix.Model.Entity;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to PresetPointsService; it adds no members.
    /// </summary>
    public interface IPresetPointsService : IBaseService<PresetPoints>
    {
    }
}
