using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// Power stores the RoleAdd.Power list as one string.
    /// </summary>
    [Serializable]
    public class Role : BaseEntity
    {
        /// <summary>
        /// 角色编码
        /// </summary>
        public string RoleCode { get; set; }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// 权限
        /// </summary>
        public string Power { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
