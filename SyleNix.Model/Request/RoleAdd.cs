/*
 * Role create or edit request; Power is a list of strings, while Role.Power holds a single string,
 * so mapping one to the other needs a conversion.
 */
using System.Collections.Generic;
using SyleNix.Model.Entity;

namespace SyleNix.Model.Request
{
    public class RoleAdd
    {
        public int Id { get; set; }
        public string RoleCode { get; set; }
        public string RoleName { get; set; }

        public List<string> Power { get; set; }

        public string Remark { get; set; }
    }
}
