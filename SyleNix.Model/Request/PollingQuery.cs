/*
 * Standalone query, not a BaseQuery, so Current defaults to 0, not 1.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class PollingQuery
    {
        public List<string> DateRange { get; set; }
        public int Current { get; set; }

    }
}
