namespace SyleNix.Model.Entity
{
    /// <summary>
    /// 预设点管理表
    /// </summary>
    public class PresetPoints : BaseEntity
    {
        /// <summary>
        /// The table this id refers to depends on DeviceType. It is nullable, so a point may have
        /// no device.
        /// </summary>
        public int? DeviceId { get; set; }
        /// <summary>
        /// 自定义 点位
        /// </summary>
        public string PointNo { get; set; }

        /// <summary>
        /// 点位定义 
        /// </summary>
        public string PointName { get; set; }
        /// <summary>
        /// 限定值 最大
        /// </summary>      
        public string LimitMax { get; set; }
        /// <summary>
        /// Stored as text and passed unchanged to PresetPointsRes.Axis3D.
        /// </summary>
        public string Axis3D { get; set; }

        /// <summary>
        /// 设备类型 4 可见光 5双光谱 6红外 7气体
        /// </summary>
        public int? DeviceType { get; set; }
    }
}
