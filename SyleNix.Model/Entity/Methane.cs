/*
 * Methane device record with two parallel sets of IP, port, user and password strings: one set
 * prefixed Methane and one prefixed Camera.
 */
namespace SyleNix.Model.Entity
{
    public class Methane : BaseEntity
    {
        public string MethaneName { get; set; }

        public string MethaneIp { get; set; }
        public string MethanePort { get; set; }
        public string MethaneUser { get; set; }
        public string MethanePwd { get; set; }

        public string CameraIp { get; set; }
        public string CameraPort { get; set; }
        public string CameraUser { get; set; }
        public string CameraPwd { get; set; }
    }
}
