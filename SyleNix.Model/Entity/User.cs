/*
 * User account row with code, name, password text, a role code and a nullable role Id, both role
 * fields kept side by side.
 */
using System;

namespace SyleNix.Model.Entity
{
   [Serializable]

    public class User :BaseEntity
    {
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public string RoleCode { get; set; }
        public int? RoleId { get; set; }
        public string Remark { get; set; }

    }
}
