/*
 * Paged methane log filter; DeviceId is non-nullable here, so it is 0 when not set.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class MethaneLogQuery : BaseQuery
    {
        public int DeviceId { get; set; }

        public int? IsAlert { get; set; }

        public List<string> DateRange { get; set; }
    }
}
