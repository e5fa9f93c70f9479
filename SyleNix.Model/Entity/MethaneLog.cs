/*
 * Methane reading log row with name, point, a value and maximum limit stored as strings, reading
 * and start times, an image path and a nullable alert flag.
 */
using System;

namespace SyleNix.Model.Entity
{
    public class MethaneLog : BaseEntity
    {
        public string MethaneName { get; set; }
        public string MethanePoint { get; set; }

        /// <summary>
        /// Kept as text, as LimitMax is, so comparing a reading against its limit needs both parsed
        /// to numbers first.
        /// </summary>
        public string Val { get; set; }

        public int? IsAlert { get; set; }

        public string LimitMax { get; set; }

        public DateTime Dt { get; set; }

        public DateTime StartTime { get; set; }

        public string ImgUrl { get; set; }

        public int? Num { get; set; }
        public string Cause { get; set; }
        public string Remark { get; set; }
    }
}
