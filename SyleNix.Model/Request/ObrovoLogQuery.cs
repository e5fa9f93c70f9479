using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class ObrovoLogQuery : BaseQuery
    {
        /// <summary>
        /// Optional alert flag and date strings for ObrovoLog.
        /// </summary>
        public int? IsAlert { get; set; }
        public List<string> DateRange { get; set; }
    }
}
