using System;

namespace SyleNix.Common
{
    /// <summary>
    /// 时间段：Today 当天，Week 本周（周一开始），Month 本月，Year 本年；结束时间是下一时间段的开始
    /// </summary>
    public static class TimeTool
    {
        public static DateTime? GetTimeStartByType(string timeType, DateTime now)
        {
            switch (timeType)
            {
                case "Today":
                    return now.Date;
                case "Week":
                    // DayOfWeek counts from Sunday as 0, so (d + 6) % 7 is the number of days
                    // since Monday. Wednesday gives 2 and Sunday gives 6.
                    return now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
                case "Month":
                    return new DateTime(now.Year, now.Month, 1);
                case "Year":
                    return new DateTime(now.Year, 1, 1);
                default:
                    return null;
            }
        }

        public static DateTime? GetTimeEndByType(string timeType, DateTime now)
        {
            // For an unknown type start is null, and the default case returns null without reading
            // it.
            DateTime? start = GetTimeStartByType(timeType, now);
            switch (timeType)
            {
                case "Today":
                    return start.Value.AddDays(1);
                case "Week":
                    return start.Value.AddDays(7);
                case "Month":
                    return start.Value.AddMonths(1);
                case "Year":
                    return start.Value.AddYears(1);
                default:
                    return null;
            }
        }
    }
}
