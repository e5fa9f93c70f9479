/*
 * Pie chart payload: a list of item names plus a list of name and integer value pairs.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Response
{
    public class PieCountRes
    {
        public List<string> CheckItem { get; set; }
        public List<Vdata> CheckData { get; set; }
    }

    public class Vdata
    {
        public int value { get; set; }
        public string name { get; set; }
    }
}
