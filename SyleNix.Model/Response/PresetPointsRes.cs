/*
 * Preset point response that adds DeviceName to the entity fields; DeviceId and DeviceType are
 * non-nullable here, unlike in PresetPoints.
 */
namespace SyleNix.Model.Response
{
    public class PresetPointsRes
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string PointNo { get; set; }
        public string PointName { get; set; }
        public string LimitMax { get; set; }
        public string Axis3D { get; set; }
        public int DeviceType { get; set; }
        public string DeviceName { get; set; }
    }
}
