using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// 可见光预设点管理表
    /// </summary>
    [Serializable]
    public class CheckCamera : BaseEntity
    {
        /// <summary>
        /// 排序编号
        /// </summary>
        public int? SortNo { get; set; }
        /// <summary>
        /// 摄像头编号
        /// </summary>      
        public string CameraCode { get; set; }
        /// <summary>
        /// 预设点位
        /// </summary>
        public int? PointCode { get; set; }
        /// <summary>
        /// 停顿时间(多少秒后开始抓拍)
        /// </summary>
        public int? StopTime { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public int? IsEnable { get; set; }
        /// <summary>
        /// 是否开始
        /// </summary>
        public int? IsStart { get; set; }
        /// <summary>
        /// 是否检测
        /// </summary>
        public int? IsAi { get; set; }
        /// <summary>
        /// 点位
        /// </summary>
        public string Point { get; set; }
    }
}
