/*
 * Fire and smoke capture row that ties a camera, by Id, code and name, to a capture time, an image
 * path, a nullable alert flag and remark text.
 */
using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// 烟火抓拍图片表
    /// </summary>
    public class FireaLert : BaseEntity
    {
        public int CameraId { get; set; }

        public string CameraCode { get; set; }

        public string CameraName { get; set; }

        public DateTime Dt { get; set; }

        public string ImgUrl { get; set; }

        public int? IsAlert { get; set; }

        public string Remark { get; set; }
    }
}
