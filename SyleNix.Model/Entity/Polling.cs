using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// 巡检数据
    /// </summary>
    [Serializable]
    public class Polling : BaseEntity
    {
        /// <summary>
        /// 自定义 点位
        /// </summary>
        public string Point { get; set; }
        /// <summary>
        /// 巡检时间
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// AI值
        /// </summary>
        public string Ai { get; set; }

        /// <summary>
        /// 偏色给判
        /// </summary>
        public string Pks { get; set; }

        /// <summary>
        /// 差值
        /// </summary>
        public string Differ { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Picture { get; set; }

        /// <summary>
        /// 巡检结论
        /// </summary>
        public string Conclusion { get; set; }

        /// <summary>
        /// 告警类型
        /// 正常、预警、告警
        /// </summary>
        public string AlarmType { get; set; }

        /// <summary>
        /// 状态
        /// 已解除、解除中
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 解除时间
        /// </summary>
        public DateTime? RelieveTime { get; set; }
        /// <summary>
        /// 引起原因
        /// </summary>
        public string Cause { get; set; }
        /// <summary>
        /// The inspection sequence number, matching PollingNum.Num. PollingNum is not registered as
        /// a DbSet, so its counts are not reachable through SyleNixEntities. StartTime and
        /// RelieveTime are nullable, unlike the log tables, so rows can be saved before an
        /// inspection runs or an alarm is cleared. AlarmType and State are free text, and their
        /// values are listed only in the comments.
        /// </summary>
        public int? Num { get; set; }
    }

    /// <summary>
    /// 巡检任务次数累计表
    /// </summary>
    [Serializable]
    public class PollingNum : BaseEntity
    {
        /// <summary>
        /// 巡检序号
        /// </summary>
        public int? Num { get; set; }
        /// <summary>
        /// 是否巡检 
        /// </summary>
        public int? IsPolling { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>

        public string DeviceType { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>

        public string DeviceNo { get; set; }
        /// <summary>
        /// 巡检时间
        /// </summary>
        public DateTime? StartTime { get; set; }
    }
}
