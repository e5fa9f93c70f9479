/*
 * Paged alert filter adding an optional type, an optional time type and a list of date strings.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class AlertQuery : BaseQuery
    {
        public int? Type { get; set; }
        public int? TimeType { get; set; }
        public List<string> DateRange { get; set; }
    }
}
