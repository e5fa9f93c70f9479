/*
 * Request whose constructor sets Type to 1 unless a caller overwrites it.
 */
using System;

namespace SyleNix.Model.Request
{
    public class QueryByType
    {
        public QueryByType()
        {
            Type = 1;
        }

       public int Type { get; set; }
    }
}
