/*
 * Infrared device record with two parallel sets of IP, port, user and password strings: one set
 * prefixed Infrared and one prefixed Camera.
 */
namespace SyleNix.Model.Entity
{
    public class Infrared : BaseEntity
    {
        public string InfraredName { get; set; }

        public string InfraredIp { get; set; }
        public string InfraredPort { get; set; }
        public string InfraredUser { get; set; }
        public string InfraredPwd { get; set; }

        public string CameraIp { get; set; }
        public string CameraPort { get; set; }
        public string CameraUser { get; set; }
        public string CameraPwd { get; set; }
    }
}
