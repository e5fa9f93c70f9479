/*
 * Camera record holding its code, name, IP and port, login name and password, token, stream
 * address and area text; Type is a nullable int, so it may be unset.
 */
using System;

namespace SyleNix.Model.Entity
{
    [Serializable]
    public class Camera : BaseEntity
    {
        public string CameraCode { get; set; }
        public string CameraName { get; set; }
        public string CameraIp { get; set; }
        public string CameraPort { get; set; }
        public string LoginName { get; set; }
        public string LoginPwd { get; set; }
        public string Token { get; set; }
        public int? Type { get; set; }
        public string Rtsp { get; set; }
        public string Area { get; set; }
    }
}
