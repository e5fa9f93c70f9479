/*
 * Inspection result row with a sequence number, time, check type, device name, result and status
 * text, area, min and max limits and a nullable alert flag.
 */
using System;

namespace SyleNix.Model.Entity
{
    public class ObrovoLog : BaseEntity
    {
        public int? Num { get; set; }

        public DateTime Dt { get; set; }

        public string CheckType { get; set; }
        public string DeviceName { get; set; }

        public string CheckResult { get; set; }

        public string CheckStatus { get; set; }

        public string Area { get; set; }
        /// <summary>
        /// Both limits are strings and may be null, so a range check has to parse them and handle a
        /// missing bound.
        /// </summary>
        public string LimitMin { get; set; }
        public string LimitMax { get; set; }

        /// <summary>
        /// 是否告警
        /// </summary>
        public int? IsAlert { get; set; }

        public string ImgUrl { get; set; }
        public string Remark { get; set; }
    }
}
