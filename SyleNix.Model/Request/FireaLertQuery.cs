/*
 * Paged fire alert filter by camera Id, code or name, plus a list of date strings.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class FireaLertQuery : BaseQuery
    {
        public int? CameraId { get; set; }
        public string CameraCode { get; set; }
        public string CameraName { get; set; }
        public List<string> DateRange { get; set; }
    }
}
