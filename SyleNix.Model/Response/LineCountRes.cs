/*
 * Chart payload: CheckItem and Xaxis are string lists, each Ldata pairs a series name with an
 * integer list, and DayCount holds a name, a day string and a count.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Response
{
    public class LineCountRes
    {
        public List<string> CheckItem { get; set; }
        public List<string> Xaxis { get; set; }
        public List<Ldata> CheckData { get; set; }
    }

    public class Ldata
    {
        public List<int> data { get; set; }
        public string name { get; set; }
    }

    public class DayCount
    {
        public string name { get; set; }
        public string day { get; set; }
        public int number { get; set; }
    } 
}
