/*
 * Paged preset point filter by device type, device Id, point number and point name.
 */
namespace SyleNix.Model.Request
{
    public class PresetPointsQuery : BaseQuery
    {
        public int? DeviceType { get; set; }

        public int? DeviceId { get; set; }
        public string PointNo { get; set; }
        public string PointName { get; set; }
    }
}
