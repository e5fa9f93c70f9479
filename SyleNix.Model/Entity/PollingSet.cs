using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// 巡检任务
    /// </summary>
    [Serializable]
    public class PollingSet : BaseEntity
    {
        /// <summary>
        /// 巡检时间
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>

        public string DeviceType { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>

        public string DeviceNo { get; set; }
    }
}
