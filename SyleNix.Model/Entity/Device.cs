namespace SyleNix.Model.Entity
{
    /// <summary>
    /// Not registered as a DbSet. Its DeviceType is a string code, unlike the int codes elsewhere.
    /// </summary>
    public class Device:BaseEntity
    {
        /// <summary>
        /// 设备类型 1 可见光 2双光谱 3温度传感器 4 无人机 5设备人 6 气体传感器  7 巡检机器
        /// </summary>
        public string DeviceType { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceNo { get; set; }
    }
}
