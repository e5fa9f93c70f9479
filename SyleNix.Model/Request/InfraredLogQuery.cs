/*
 * Paged infrared log filter with an optional device Id, alert flag and date strings.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class InfraredLogQuery : BaseQuery
    {
        public int? DeviceId { get; set; }
        public int? IsAlert { get; set; }
        public List<string> DateRange { get; set; }
    }
}
