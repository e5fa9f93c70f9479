using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// Limits and Ranges are strings, while RealValueRes exposes limits as doubles. The Type codes
    /// here, 1 to 3, differ from PresetPoints.DeviceType, where visible light is 4.
    /// </summary>
    [Serializable]
    public class Points : BaseEntity
    {
        /// <summary>
        /// 自定义 点位
        /// </summary>
        public string Point { get; set; }

        /// <summary>
        /// 检测参数 
        /// </summary>
        public string Parameter { get; set; }
        /// <summary>
        /// 阈值信息最大
        /// </summary>
        public string Ranges { get; set; }

        /// <summary>
        /// 限定值 最大
        /// </summary>      
        public string LimitMax { get; set; }
        /// <summary>
        /// 单位
        /// </summary>        
        public string Unit { get; set; }
        /// <summary>
        ///  限定值 最小
        /// </summary>       
        public string LimitMin { get; set; }
        /// <summary>
        /// 类型  1可见光 2双光谱 3温度
        /// </summary>
        public int? Type { get; set; }
        /// <summary>
        ///  空间三维坐标
        /// </summary>
        public string Axis3D { get; set; }
        /// <summary>
        /// 是否巡检 
        /// </summary>
        public int? IsPolling { get; set; }

        /// <summary>
        /// 地址 
        /// </summary>
        public string Address { get; set; }
    }
}
