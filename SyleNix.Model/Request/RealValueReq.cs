/*
 * Request carrying a list of integer Ids; the list is null until assigned.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Request
{
    public class RealValueReq
    {
        public List<int> Ids { get; set; }
    }
}
