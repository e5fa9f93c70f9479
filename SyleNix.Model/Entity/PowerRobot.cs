using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// 设备保护器具巡检
    /// </summary>
    public class PowerRobot : BaseEntity
    {
        /// <summary>
        /// 巡检机器类型 1可见光 2双光谱 3温度 4 防雷接地检测
        /// </summary>
        public int? RobotType { get; set; }

        /// <summary>
        /// 巡检序号
        /// </summary>
        public int? Num { get; set; }

        /// <summary>
        /// 巡检时间
        /// </summary>
        public DateTime Dt { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// 检测项目
        /// </summary>
        public string CheckItem { get; set; }

        /// <summary>
        /// 检测结果
        /// </summary>
        public string CheckResult { get; set; }

        /// <summary>
        /// 巡检图片
        /// </summary>
        public string ImgUrl { get; set; }

        /// <summary>
        /// 是否告警
        /// </summary>
        public int? IsAlert { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
