/*
 * Unpaged filter with optional camera, robot type, device and alert fields; unlike the paged
 * queries, DateRange here is one string, not a list.
 */
namespace SyleNix.Model.Request
{
    public class DownQuery
    {
        public int? CameraId { get; set; }

        public string CameraCode { get; set; }

        public string CameraName { get; set; }

        public int? RobotType { get; set; }

        public int? DeviceId { get; set; }

        public int? IsAlert { get; set; }
        public string DateRange { get; set; }
    }
}
