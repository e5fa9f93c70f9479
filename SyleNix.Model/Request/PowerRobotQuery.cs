/*
 * Paged robot inspection filter by optional alert flag, robot type and date strings.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class PowerRobotQuery : BaseQuery
    {
        public int? IsAlert { get; set; }
        
        public int? RobotType { get; set; }
        public List<string> DateRange { get; set; }
    }
}
