/*
 * Serves alert statistics and alert handling over five record sources: the electronic inspector
 * log, power-room robot records, laser methane and infrared logs, and fire/smoke alerts. Each
 * action reads records through its service's GetModels with a predicate on IsAlert. Some actions
 * also filter on the methane or infrared name containing 泾阳, which splits those two sources into a
 * site of their own. The results are totals, pie slices and per-day or per-month line series. The
 * unprocessed list tags each record with a Type code from 1 to 6, and ToDispose uses the same
 * codes to pick which service to update.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;
using SyleNix.BLLContainer;
using SyleNix.IBLL;
using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;
using SyleNix.WebApi;
using SyleNix.WebApi.Filter;
using SyleNix.Common;
using Newtonsoft.Json;

namespace SyleNix.WebApi.Controllers
{
    /// <summary>
    /// 预警分析
    /// </summary>
    [WebApiExceptionFilter]
    public class AlertController : ApiController
    {
        /// <summary>
        /// Each controller instance resolves its own service from the container; every action below
        /// depends on these five fields.
        /// </summary>
        IObrovoLogService obrovoLogService = Container.Resolve<IObrovoLogService>();
        IPowerRobotService powerRobotService = Container.Resolve<IPowerRobotService>();
        IMethaneLogService methaneLogService = Container.Resolve<IMethaneLogService>();
        IInfraredLogService infraredLogService = Container.Resolve<IInfraredLogService>();
        IFireaLertService fireaLertService = Container.Resolve<IFireaLertService>();
        /// <summary>
        /// Display names for check items, grouped by source: index 0 holds the inspector's check
        /// types, index 1 holds high voltage under key "1" and low voltage under key "2", index 2
        /// holds methane and infrared, and index 3 holds fire/smoke. These values become the series
        /// and slice names. The inspector's CheckType strings are matched against them by equality,
        /// so a CheckType not listed here never shows up in a pie or line chart.
        /// </summary>
        List<Dictionary<string, string>> CheckItems = new List<Dictionary<string, string>>()
        {
            new Dictionary<string, string>(){ { "1","甲烷遥测" },{"2","温度检测"},{"3","声音检测" },{"4","图像识别" } },
            new Dictionary<string, string>(){ { "1","高压检测"},{"2","低压检测" } },
            new Dictionary<string, string>(){ { "1","甲烷检测"},{"2","红外检测" } },
            new Dictionary<string, string>() { { "1","火光烟雾"} }
        };

       

        /// <summary>
        /// 预警统计
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<int>> SumCount()
        {
            // The result holds four totals in the order today, week, month, year, taken from the
            // loop below.
            ResultModel<List<int>> result = new ResultModel<List<int>>();
            DateTime dt = DateTime.Now;
            DateTime startTime;
            DateTime endTime;

            List<int> data = new List<int>();
            // Records with IsAlert 2 or above are counted. That covers both the value NoDispose
            // lists as unprocessed and the value 3 that ToDispose writes, so handled alerts still
            // count here. Each of the five sets is fetched once and then filtered once per period.
            var obrovoLog = obrovoLogService.GetModels(x => x.IsAlert >= 2);
            var powerRobot = powerRobotService.GetModels(x => x.IsAlert >= 2);
            var methaneLog = methaneLogService.GetModels(x => x.IsAlert >= 2);
            var infraredLog = infraredLogService.GetModels(x => x.IsAlert >= 2);
            var fireaLert = fireaLertService.GetModels(x => x.IsAlert >= 2);

            // The order of this list fixes the order of the returned counts, and each name is
            // passed to TimeTool to get that period's bounds.
            var timeTypeAll = new List<string>() { "Today", "Week", "Month", "Year" };
            foreach (var timeType in timeTypeAll)
            {
                // The nullable result is unwrapped with .Value, which throws
                // InvalidOperationException if TimeTool returns no value for a period name.
                startTime = TimeTool.GetTimeStartByType(timeType, dt).Value;
                endTime = TimeTool.GetTimeEndByType(timeType, dt).Value;
                // Both bounds are strict, so a record stamped exactly at startTime or endTime is
                // not counted in that period.
                var k1 = obrovoLog.Where(x => x.Dt > startTime && x.Dt < endTime).Count();
                var p1 = powerRobot.Where(x => x.Dt > startTime && x.Dt < endTime).Count();
                // Methane and infrared rows whose name contains 泾阳 are left out here. SumCount91
                // counts exactly those rows, so the two endpoints split these sources without
                // overlap.
                var m1 = methaneLog.Where(x => x.Dt > startTime && x.Dt < endTime && !x.MethaneName.Contains("泾阳")).Count();
                var i1 = infraredLog.Where(x => x.Dt > startTime && x.Dt < endTime && !x.InfraredName.Contains("泾阳")).Count();
                var f1 = fireaLert.Where(x => x.Dt > startTime && x.Dt < endTime).Count();
                // One combined number per period; the per-source counts are not returned. For
                // example, 3 inspector, 1 robot, 0 methane, 2 infrared and 1 fire alerts today
                // give 7 as the first element.
                data.Add(k1 + p1 + m1 + i1 + f1);
            }

            result.data = data;

            return result;
        }
        /// <summary>
        /// 预警统计     -- 98地区
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<int>> SumCount91()
        {

            ResultModel<List<int>> result = new ResultModel<List<int>>();
            DateTime dt = DateTime.Now;
            DateTime startTime;
            DateTime endTime;

            List<int> data = new List<int>();
            // Same shape as SumCount, but only the methane and infrared sources are read, and only
            // rows whose name contains 泾阳.
            var methaneLog = methaneLogService.GetModels(x => x.IsAlert >= 2 && x.MethaneName.Contains("泾阳"));
            var infraredLog = infraredLogService.GetModels(x => x.IsAlert >= 2 && x.InfraredName.Contains("泾阳"));

            // Uses the same period order as SumCount, so element i of both results refers to the
            // same period.
            var timeTypeAll = new List<string>() { "Today", "Week", "Month", "Year" };
            foreach (var timeType in timeTypeAll)
            {
                startTime = TimeTool.GetTimeStartByType(timeType, dt).Value;
                endTime = TimeTool.GetTimeEndByType(timeType, dt).Value;
                // The strict bounds match SumCount, so the same period windows apply to both
                // sites.
                var m1 = methaneLog.Where(x => x.Dt > startTime && x.Dt < endTime).Count();
                var i1 = infraredLog.Where(x => x.Dt > startTime && x.Dt < endTime).Count();
                data.Add(m1 + i1);
            }

            result.data = data;

            return result;
        }

        /// <summary>
        /// 预警类别统计
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<PieCountRes> PieCount(AlertQuery request)
        {
            // Type selects one source (1 to 5), and 999 selects all of them. Each matching block
            // appends its slice names to CheckItem and its values to CheckData in step, so the two
            // lists stay index-aligned. With 999 the order is the four inspector items, low
            // voltage, high voltage, methane, infrared and then fire. An unknown Type yields two
            // empty lists, and a null request throws when Type is read.
            ResultModel<PieCountRes> result = new ResultModel<PieCountRes>();
            PieCountRes pieCountRes = new PieCountRes();
            List<String> pieCheckItem = new List<string>();
            List<Vdata> pieCountData = new List<Vdata>();
            if (request.Type == 1 || request.Type == 999)//电子巡检仪检测
            {
                pieCheckItem.AddRange(CheckItems[0].Values.ToList());
                var obrovoLog = obrovoLogService.GetModels(c => c.IsAlert >= 2);
                // Alert counts are grouped by the inspector's CheckType string. No date filter
                // applies here, unlike in LineCount, so the pie covers all stored alerts.
                var vdata = obrovoLog.GroupBy(d => new
                {
                    d.CheckType
                })
                .Select(g => new Vdata
                {
                    name = g.Key.CheckType,
                    value = g.Count()
                }).ToList();
                // Each of the four configured check items gets a slice. A name missing from the
                // grouped data gets 0, and a grouped CheckType not among the configured names is
                // dropped. For example, groups {温度检测: 5, 其他: 2} give the slices 0, 5, 0 and 0.
                foreach (var item in CheckItems[0])
                {
                    pieCountData.Add(new Vdata()
                    {
                        name = item.Value,
                        value = vdata.Where(x => x.name == item.Value).Count() == 0 ? 0 : vdata.Where(x => x.name == item.Value).First().value
                    });
                }
            }
            // RobotType 2 is paired with key "2" (low voltage) and RobotType 1 with key "1" (high
            // voltage). The same pairing is used in LineCount and NoDispose.
            if (request.Type == 2 || request.Type == 999)//电力设备检测-低压
            {
                var powerRobot = powerRobotService.GetModels(c => c.IsAlert >= 2 && c.RobotType == 2);
                pieCheckItem.Add(CheckItems[1]["2"]);
                Vdata vdata = new Vdata()
                {
                    name = CheckItems[1]["2"],
                    value = powerRobot.Count()
                };
                pieCountData.Add(vdata);
            }
            if (request.Type == 3 || request.Type == 999)//电力设备检测-高压
            {
                var powerRobot = powerRobotService.GetModels(c => c.IsAlert >= 2 && c.RobotType == 1);
                pieCheckItem.Add(CheckItems[1]["1"]);
                Vdata vdata = new Vdata()
                {
                    name = CheckItems[1]["1"],
                    value = powerRobot.Count()
                };
                pieCountData.Add(vdata);
            }
            // Site 91 keeps only the 泾阳-named methane and infrared rows. Any other Site value,
            // including the default, excludes them, so the two choices never overlap. Both sources
            // always produce a slice here, even when the count is 0.
            if (request.Type == 4 || request.Type == 999)
            {
                pieCheckItem.AddRange(CheckItems[2].Values.ToList());//甲烷检测和红外检测
                //激光甲烷
                Expression<Func<MethaneLog, bool>> methaneExpression = c => c.IsAlert >= 2;
                // And combines the two lambdas into one predicate before GetModels is called, so
                // the site filter is applied in the same query as the IsAlert test.
                if (request.Site == 91)
                {
                    methaneExpression = methaneExpression.And(c => c.MethaneName.Contains("泾阳"));
                }
                else
                {
                    methaneExpression = methaneExpression.And(c => !c.MethaneName.Contains("泾阳"));
                }
                // Only the number of matching rows is used, so the pie gets one methane slice
                // regardless of point or device.
                var methaneLog = methaneLogService.GetModels(methaneExpression);
                var methaneVdata = new Vdata()
                {
                    name = CheckItems[2]["1"],
                    value = methaneLog.Count()
                };
                pieCountData.Add(methaneVdata);

                //红外双视
                Expression<Func<InfraredLog, bool>> infraredExpression = c => c.IsAlert >= 2;
                // The infrared query repeats the methane site rule so that both slices describe
                // the same site.
                if (request.Site == 91)
                {
                    infraredExpression = infraredExpression.And(c => c.InfraredName.Contains("泾阳"));
                }
                else
                {
                    infraredExpression = infraredExpression.And(c => !c.InfraredName.Contains("泾阳"));
                }
                var infraredLog = infraredLogService.GetModels(infraredExpression);
                var infraredVdata = new Vdata()
                {
                    name = CheckItems[2]["2"],
                    value = infraredLog.Count()
                };
                pieCountData.Add(infraredVdata);                
            }
            // Fire/smoke alerts have no site or name filter in this action.
            if (request.Type == 5 || request.Type == 999)
            {
                var fireaLert = fireaLertService.GetModels(c => c.IsAlert >= 2);
                pieCheckItem.Add(CheckItems[3]["1"]);
                Vdata vdata = new Vdata()
                {
                    name = CheckItems[3]["1"],
                    value = fireaLert.Count()
                };
                pieCountData.Add(vdata);
            }

            // Sends slice names and slice values as two parallel lists instead of one list of
            // pairs.
            pieCountRes.CheckItem = pieCheckItem;
            pieCountRes.CheckData = pieCountData;
            result.data = pieCountRes;

            return result;
        }

        /// <summary>
        /// 预警趋势统计
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<LineCountRes> LineCount(AlertQuery request)
        {
            // Builds a line chart from three parts. Xaxis holds the category labels, lineCheckItem
            // holds the series names, and dayCountList holds (label, series, count) triples. The
            // closing loop turns them into one data array per series aligned to Xaxis. TimeType 1
            // is the current week, 2 or 4 is a custom range defaulting to the current month, and 3
            // is the current year. Any other TimeType leaves all three lists empty.
            var dt = DateTime.Now;
            //折线分类和横轴天数根据筛选条件生成
            ResultModel<LineCountRes> result = new ResultModel<LineCountRes>();
            LineCountRes lineCountRes = new LineCountRes();
            List<string> lineCheckItem = new List<string>();
            List<string> Xaxis = new List<string>();
            List<Ldata> lineCountData = new List<Ldata>();
            //逐个走查询所有数据列表
            List<DayCount> dayCountList = new List<DayCount>();
            // Week mode labels the axis with WeekDayEnum member names and labels each group with
            // the current culture's day name. A count reaches the chart only when these two
            // strings are equal, so the enum names and the server culture must agree.
            if (request.TimeType == 1)//最近一周，生成七天
            {
                var startTime = TimeTool.GetTimeStartByType("Week", dt).Value;
                var endTime = TimeTool.GetTimeEndByType("Week", dt).Value;
                // The axis order follows the enum's declared member order, not the order in which
                // alerts occurred.
                foreach (var item in Enum.GetValues(typeof(WeekDayEnum)))
                {
                    Xaxis.Add(item.ToString());
                }
                //查询折线所有数据
                if (request.Type == 1 || request.Type == 999)
                {
                    //电子巡检仪
                    Expression<Func<ObrovoLog, bool>> expression = c => c.IsAlert >= 2;
                    // The period bounds are combined into the query, so only this week's rows are
                    // loaded before grouping in memory.
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.AddRange(CheckItems[0].Values.ToList());
                    var obrovoLogList = obrovoLogService.GetModels(expression).ToList();
                    // The key is the day of week plus the check type, so each inspector item gets
                    // its own count per weekday. Within one week, each weekday occurs only once.
                    var groupObrovoLog = obrovoLogList.GroupBy(d => new
                    {
                        week = d.Dt.DayOfWeek,
                        d.CheckType
                    })
                    .Select(g => new DayCount
                    {
                        day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(g.Key.week),
                        name = g.Key.CheckType,
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupObrovoLog);
                }
                if (request.Type == 2 || request.Type == 999)//电力设备检测-低压
                {
                    //电力设备-低压
                    Expression<Func<PowerRobot, bool>> expression = c => c.IsAlert >= 2 && c.RobotType == 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[1]["2"]);
                    var powerRobotList = powerRobotService.GetModels(expression).ToList();
                    // Power robot records carry no check type, so the series name comes from
                    // CheckItems, which keeps it equal to the name added to lineCheckItem.
                    var groupPowerRobot = powerRobotList.GroupBy(d => new
                    {
                        week = d.Dt.DayOfWeek
                    })
                    .Select(g => new DayCount
                    {
                        day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(g.Key.week),
                        name = CheckItems[1]["2"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupPowerRobot);
                }
                if (request.Type == 3 || request.Type == 999)//电力设备检测-高压
                {
                    //电力设备-高压
                    Expression<Func<PowerRobot, bool>> expression = c => c.IsAlert >= 2 && c.RobotType == 1;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[1]["1"]);
                    var powerRobotList = powerRobotService.GetModels(expression).ToList();
                    var groupPowerRobot = powerRobotList.GroupBy(d => new
                    {
                        week = d.Dt.DayOfWeek
                    })
                    .Select(g => new DayCount
                    {
                        day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(g.Key.week),
                        name = CheckItems[1]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupPowerRobot);
                }
                // Two series are added before the two queries. If a query returns nothing, its
                // series still appears and is filled with zeros by the closing loop.
                if (request.Type == 4 || request.Type == 999)
                {
                    lineCheckItem.AddRange(CheckItems[2].Values.ToList());
                    //红外双视和泾阳98地区
                    Expression<Func<MethaneLog, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    // This is the same site split as in PieCount: Site 91 keeps 泾阳-named rows, and
                    // any other value excludes them.
                    if (request.Site == 91)
                    {
                        expression = expression.And(c => c.MethaneName.Contains("泾阳"));
                    }
                    else
                    {
                        expression = expression.And(c => !c.MethaneName.Contains("泾阳"));
                    }
                    var methaneLog = methaneLogService.GetModels(expression).ToList();
                    var groupMethaneLog = methaneLog.GroupBy(d => new
                    {
                        week = d.Dt.DayOfWeek
                    })
                    .Select(g => new DayCount
                    {
                        day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(g.Key.week),
                        name = CheckItems[2]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupMethaneLog);
                    Expression<Func<InfraredLog, bool>> expression1 = c => c.IsAlert >= 2;
                    expression1 = expression1.And(c => c.Dt > startTime && c.Dt < endTime);
                    if (request.Site == 91)
                    {
                        expression1 = expression1.And(c => c.InfraredName.Contains("泾阳"));
                    }
                    else
                    {
                        expression1 = expression1.And(c => !c.InfraredName.Contains("泾阳"));
                    }
                    var infraredLog = infraredLogService.GetModels(expression1).ToList();
                    var groupInfraredLog = infraredLog.GroupBy(d => new
                    {
                        week = d.Dt.DayOfWeek
                    })
                    .Select(g => new DayCount
                    {
                        day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(g.Key.week),
                        name = CheckItems[2]["2"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupInfraredLog);
                }
                if (request.Type == 5 || request.Type == 999)
                {
                    //消防预警
                    Expression<Func<FireaLert, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[3]["1"]);
                    var fireaLertList = fireaLertService.GetModels(expression).ToList();
                    var groupFireaLert = fireaLertList.GroupBy(d => new
                    {
                        week = d.Dt.DayOfWeek
                    })
                    .Select(g => new DayCount
                    {
                        day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(g.Key.week),
                        name = CheckItems[3]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupFireaLert);
                }
            }
            // Both TimeType 2 and 4 use day granularity. An explicit range is used only when
            // DateRange has exactly two entries; otherwise the bounds fall back to the current
            // month from TimeTool.
            if (request.TimeType == 2 || request.TimeType == 4)//自定义查询，日期查询生成自然天
            {
                DateTime startTime, endTime;
                // A null list or a list with any other count falls back to the month, and no error
                // is raised.
                if (request.DateRange != null && request.DateRange.Count == 2)
                {
                    // ParseExact requires the pattern yyyy-MM-dd HH:mm:ss and throws
                    // FormatException otherwise. This action has no try/catch, so the exception
                    // leaves the method.
                    startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                    endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                }
                else
                {
                    startTime = TimeTool.GetTimeStartByType("Month", dt).Value;
                    endTime = TimeTool.GetTimeEndByType("Month", dt).Value;
                }
                // Starts at midnight of the start day and adds one label per day while that
                // midnight is before endTime. For example, a start of day D 08:00 and an end of
                // D+2 00:00 give the labels D and D+1, because D+2 00:00 is not earlier than the
                // end. An end of D+2 10:00 gives three labels.
                for (int i = 0; startTime.Date.AddDays(i) < endTime; i++)
                {
                    // The "d" format is the current culture's short date with no time part.
                    // Grouped rows below use the same format on Dt.Date, so labels and counts
                    // compare equal as strings.
                    Xaxis.Add(startTime.AddDays(i).ToString("d"));
                }

                //查询折线所有数据
                if (request.Type == 1 || request.Type == 999)
                {
                    //电子巡检仪
                    Expression<Func<ObrovoLog, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.AddRange(CheckItems[0].Values.ToList());
                    var obrovoLog = obrovoLogService.GetModels(expression).ToList();
                    // Groups by calendar date and check type. The date is then rendered with the
                    // same "d" format as the axis labels.
                    var obrovoVdata = obrovoLog.GroupBy(d => new
                    {
                        d.Dt.Date,
                        d.CheckType
                    })
                    .Select(g => new DayCount
                    {
                        day = g.Key.Date.ToString("d"),
                        name = g.Key.CheckType,
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(obrovoVdata);
                }
                if (request.Type == 2 || request.Type == 999)//电力设备检测-低压
                {
                    //电力设备-低压
                    Expression<Func<PowerRobot, bool>> expression = c => c.IsAlert >= 2 && c.RobotType == 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[1]["2"]);
                    var powerRobot = powerRobotService.GetModels(expression).ToList();
                    // Only the date is in the key here. The series name is fixed from CheckItems,
                    // as in week mode.
                    var powerVdata = powerRobot.GroupBy(d => new
                    {
                        d.Dt.Date
                    })
                    .Select(g => new DayCount
                    {
                        day = g.Key.Date.ToString("d"),
                        name = CheckItems[1]["2"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(powerVdata);
                }
                if (request.Type == 3 || request.Type == 999)//电力设备检测-高压
                {
                    //电力设备-高压
                    Expression<Func<PowerRobot, bool>> expression = c => c.IsAlert >= 2 && c.RobotType == 1;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[1]["1"]);
                    var powerRobot = powerRobotService.GetModels(expression).ToList();
                    var powerVdata = powerRobot.GroupBy(d => new
                    {
                        d.Dt.Date
                    })
                    .Select(g => new DayCount
                    {
                        day = g.Key.Date.ToString("d"),
                        name = CheckItems[1]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(powerVdata);
                }
                if (request.Type == 4 || request.Type == 999)
                {
                    lineCheckItem.AddRange(CheckItems[2].Values.ToList());//红外双视和泾阳98地区
                    //红外双视和泾阳98地区
                    Expression<Func<MethaneLog, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    if (request.Site == 91)
                    {
                        expression = expression.And(c => c.MethaneName.Contains("泾阳"));
                    }
                    else
                    {
                        expression = expression.And(c => !c.MethaneName.Contains("泾阳"));
                    }
                    var methaneLog = methaneLogService.GetModels(expression).ToList();
                    var methaneVdata = methaneLog.GroupBy(d => new
                    {
                        d.Dt.Date
                    })
                    .Select(g => new DayCount
                    {
                        day = g.Key.Date.ToString("d"),
                        name = CheckItems[2]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(methaneVdata);
                    Expression<Func<InfraredLog, bool>> expression1 = c => c.IsAlert >= 2;
                    expression1 = expression1.And(c => c.Dt > startTime && c.Dt < endTime);
                    if (request.Site == 91)
                    {
                        expression1 = expression1.And(c => c.InfraredName.Contains("泾阳"));
                    }
                    else
                    {
                        expression1 = expression1.And(c => !c.InfraredName.Contains("泾阳"));
                    }
                    var infraredLog = infraredLogService.GetModels(expression1).ToList();
                    var infraredVdata = infraredLog.GroupBy(d => new
                    {
                        d.Dt.Date
                    })
                    .Select(g => new DayCount
                    {
                        day = g.Key.Date.ToString("d"),
                        name = CheckItems[2]["2"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(infraredVdata);
                }
                if (request.Type == 5 || request.Type == 999)
                {
                    //消防预警
                    Expression<Func<FireaLert, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[3]["1"]);
                    var fireaLert = fireaLertService.GetModels(expression).ToList();
                    var fireaVdata = fireaLert.GroupBy(d => new
                    {
                        d.Dt.Date
                    })
                    .Select(g => new DayCount
                    {
                        day = g.Key.Date.ToString("d"),
                        name = CheckItems[3]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(fireaVdata);
                }
            }
            // Year mode shows twelve monthly categories counted from the year start given by
            // TimeTool.
            if (request.TimeType == 3)//年
            {
                var startTime = TimeTool.GetTimeStartByType("Year", dt).Value;
                var endTime = TimeTool.GetTimeEndByType("Year", dt).Value;
                // Each label is startTime advanced i months and formatted as the culture's
                // abbreviated month name. If the year starts in January, index 0 is January and
                // index 11 is December.
                for (int i = 0; i < 12; i++)
                {
                    Xaxis.Add(startTime.AddMonths(i).ToString("MMM"));
                }
                if (request.Type == 1 || request.Type == 999)
                {
                    //电子巡检仪
                    Expression<Func<ObrovoLog, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.AddRange(CheckItems[0].Values.ToList());
                    var obrovoLogList = obrovoLogService.GetModels(expression).ToList();
                    // Groups are keyed by the month number from 1 to 12, and the label is rebuilt
                    // as startTime plus month minus 1. For example, a March row gives startTime
                    // plus 2 months, which is the same label as Xaxis[2] when the year start is in
                    // January.
                    var groupObrovoLog= obrovoLogList.GroupBy(d => new
                    {
                        month = d.Dt.Month,
                        d.CheckType
                    })
                    .Select(g => new DayCount
                    {
                        day = startTime.AddMonths(g.Key.month - 1).ToString("MMM"),
                        name = g.Key.CheckType,
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupObrovoLog);
                }
                if (request.Type == 2 || request.Type == 999)//电力设备检测-低压
                {
                    //电力设备-低压
                    Expression<Func<PowerRobot, bool>> expression = c => c.IsAlert >= 2 && c.RobotType == 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[1]["2"]);
                    var powerRobotList = powerRobotService.GetModels(expression).ToList();
                    var groupPowerRobot = powerRobotList.GroupBy(d => new
                    {
                        month = d.Dt.Month
                    })
                    .Select(g => new DayCount
                    {
                        day = startTime.AddMonths(g.Key.month - 1).ToString("MMM"),
                        name = CheckItems[1]["2"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupPowerRobot);
                }
                if (request.Type == 3 || request.Type == 999)//电力设备检测-高压
                {
                    //电力设备-高压
                    Expression<Func<PowerRobot, bool>> expression = c => c.IsAlert >= 2 && c.RobotType == 1;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[1]["1"]);
                    var powerRobotList = powerRobotService.GetModels(expression).ToList();
                    var groupPowerRobot = powerRobotList.GroupBy(d => new
                    {
                        month = d.Dt.Month
                    })
                    .Select(g => new DayCount
                    {
                        day = startTime.AddMonths(g.Key.month - 1).ToString("MMM"),
                        name = CheckItems[1]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupPowerRobot);
                }
                if (request.Type == 4 || request.Type == 999)
                {
                    lineCheckItem.AddRange(CheckItems[2].Values.ToList());
                    //红外双视和泾阳98地区
                    Expression<Func<MethaneLog, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    if (request.Site == 91)
                    {
                        expression = expression.And(c => c.MethaneName.Contains("泾阳"));
                    }
                    else
                    {
                        expression = expression.And(c => !c.MethaneName.Contains("泾阳"));
                    }
                    var methaneLog = methaneLogService.GetModels(expression).ToList();
                    var groupMethaneLog = methaneLog.GroupBy(d => new
                    {
                        month = d.Dt.Month
                    })
                    .Select(g => new DayCount
                    {
                        day = startTime.AddMonths(g.Key.month - 1).ToString("MMM"),
                        name = CheckItems[2]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupMethaneLog);

                    Expression<Func<InfraredLog, bool>> expression1 = c => c.IsAlert >= 2;
                    expression1 = expression1.And(c => c.Dt > startTime && c.Dt < endTime);
                    if (request.Site == 91)
                    {
                        expression1 = expression1.And(c => c.InfraredName.Contains("泾阳"));
                    }
                    else
                    {
                        expression1 = expression1.And(c => !c.InfraredName.Contains("泾阳"));
                    }
                    var infraredLog = infraredLogService.GetModels(expression1).ToList();
                    var groupInfraredLog = infraredLog.GroupBy(d => new
                    {
                        month = d.Dt.Month
                    })
                    .Select(g => new DayCount
                    {
                        day = startTime.AddMonths(g.Key.month - 1).ToString("MMM"),
                        name = CheckItems[2]["2"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupInfraredLog);
                }
                if (request.Type == 5 || request.Type == 999)
                {
                    //消防预警
                    Expression<Func<FireaLert, bool>> expression = c => c.IsAlert >= 2;
                    expression = expression.And(c => c.Dt > startTime && c.Dt < endTime);
                    lineCheckItem.Add(CheckItems[3]["1"]);
                    var fireaLert = fireaLertService.GetModels(expression).ToList();
                    var groupFireaLert = fireaLert.GroupBy(d => new
                    {
                        month = d.Dt.Month
                    })
                    .Select(g => new DayCount
                    {
                        day = startTime.AddMonths(g.Key.month - 1).ToString("MMM"),
                        name = CheckItems[3]["1"],
                        number = g.Count()
                    }).ToList();
                    dayCountList.AddRange(groupFireaLert);
                }
            }

            // One series is produced per name in lineCheckItem, in insertion order. Each value
            // lines up with the label at the same position in Xaxis.
            foreach (var type in lineCheckItem)
            {
                //类型数据生成
                Ldata lineData = new Ldata()
                {
                    name = type,
                };
                List<int> dataList = new List<int>();
                foreach (var day in Xaxis)
                {
                    // Matching is by string equality on both the series name and the label. The
                    // first matching triple is used, and a label with no match gets 0. For
                    // example, series 温度检测 over labels [Mon, Tue] with a single triple (Tue, 温度检测,
                    // 4) gives [0, 4].
                    var dayCount = dayCountList.Where(x => x.name == type && day == x.day);
                    if (dayCount.Count() > 0)
                    {
                        dataList.Add(dayCount.First().number);
                    }
                    else
                    {
                        dataList.Add(0);
                    }
                }
                lineData.data = dataList;
                lineCountData.Add(lineData);
            }
            // CheckItem and CheckData have the same order, and every data array has exactly as
            // many entries as Xaxis.
            lineCountRes.CheckItem = lineCheckItem;
            lineCountRes.Xaxis = Xaxis;
            lineCountRes.CheckData = lineCountData;
            result.data = lineCountRes;

            return result;
        }

        /// <summary>
        /// 未处理预警
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<NoDisposeRes>> NoDispose()
        {
            // Lists every record whose IsAlert is exactly 2 from all six feeds, excluding 泾阳-named
            // methane and infrared rows. The results are merged into one list sorted by check
            // time.
            ResultModel<List<NoDisposeRes>> result = new ResultModel<List<NoDisposeRes>>();
            List<NoDisposeRes> all = new List<NoDisposeRes>();
            // Any exception from a query or mapping turns the whole response into code 201, with
            // no partial data in data.
            try
            {
                //电子巡检仪异常
                var obrovoLog = obrovoLogService.GetModels(x => x.IsAlert == 2).ToList();
                if (obrovoLog != null)
                {
                    // The Type values 1 to 6 set here are the codes ToDispose uses to route an
                    // update. Type 2 and 3 both point to power robot records.
                    var temp1 = obrovoLog.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 1,
                        CheckDt = d.Dt,
                        CheckType = d.CheckType,
                        CheckArea = "工艺区",
                        CheckItem = d.DeviceName,
                        CheckVal = d.CheckResult,
                        CheckImg = d.ImgUrl
                    }).ToList();
                    all.AddRange(temp1);
                }
                //高低压室检测-低压
                var powerRobot2 = powerRobotService.GetModels(x => x.IsAlert == 2 && x.RobotType == 2).ToList();
                if (powerRobot2 != null)
                {
                    var temp1 = powerRobot2.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 2,
                        CheckDt = d.Dt,
                        CheckType = "低压检测",
                        CheckArea = "低压室",
                        CheckItem = d.DeviceName,
                        CheckVal = d.CheckResult,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                //高低压室检测-高压
                var powerRobot1 = powerRobotService.GetModels(x => x.IsAlert == 2 && x.RobotType == 1).ToList();
                if (powerRobot1 != null)
                {
                    var temp1 = powerRobot1.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 3,
                        CheckDt = d.Dt,
                        CheckType = "高压检测",
                        CheckArea = "高压室",
                        CheckItem = d.DeviceName,
                        CheckVal = d.CheckResult,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                //激光甲烷
                var methaneLog = methaneLogService.GetModels(x => x.IsAlert == 2 && !x.MethaneName.Contains("泾阳")).ToList();
                if (methaneLog != null)
                {
                    var temp1 = methaneLog.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 4,
                        CheckDt = d.Dt,
                        CheckType = "激光甲烷",
                        CheckArea = "压缩机房",
                        CheckItem = d.MethanePoint,
                        CheckVal = d.Val,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                //红外双视
                var infraredLog = infraredLogService.GetModels(x => x.IsAlert == 2 && !x.InfraredName.Contains("泾阳")).ToList();
                if (infraredLog != null)
                {
                    var temp1 = infraredLog.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 5,
                        CheckDt = d.Dt,
                        CheckType = "红外双视",
                        CheckArea = "压缩机房",
                        CheckItem = d.InfraredPoint,
                        CheckVal = d.Val,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                //火光烟雾
                var fireaLert = fireaLertService.GetModels(x => x.IsAlert == 2).ToList();
                if (fireaLert != null)
                {
                    var temp1 = fireaLert.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 6,
                        CheckDt = d.Dt,
                        CheckType = "火光烟雾",
                        CheckArea = "变频间",
                        CheckItem = d.CameraName,
                        CheckVal = null,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                // OrderBy puts the oldest alert first. total is the count of all rows merged from
                // the six feeds.
                result.data = all.OrderBy(x => x.CheckDt).ToList();
                result.total = all.Count();
            }
            catch (Exception ex)
            {
                // The message contains the full exception text from ToString, including the stack
                // trace, not just the message.
                result.code = 201;
                result.msg = ex.ToString();
            }

            return result;
        }
        /// <summary>
        /// 未处理预警     ---98地区
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<NoDisposeRes>> NoDispose91()
        {
            // Returns only the 泾阳-named methane and infrared rows with IsAlert 2, using the same
            // Type codes 4 and 5. ToDispose can therefore handle these rows without knowing which
            // list they came from.
            ResultModel<List<NoDisposeRes>> result = new ResultModel<List<NoDisposeRes>>();
            List<NoDisposeRes> all = new List<NoDisposeRes>();
            try
            {
                //激光甲烷
                var methaneLog = methaneLogService.GetModels(x => x.IsAlert == 2 && x.MethaneName.Contains("泾阳")).ToList();
                if (methaneLog != null)
                {
                    var temp1 = methaneLog.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 4,
                        CheckDt = d.Dt,
                        CheckType = "激光甲烷",
                        CheckArea = "压缩机房",
                        CheckItem = d.MethanePoint,
                        CheckVal = d.Val,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                //红外双视
                var infraredLog = infraredLogService.GetModels(x => x.IsAlert == 2 && x.InfraredName.Contains("泾阳")).ToList();
                if (infraredLog != null)
                {
                    var temp1 = infraredLog.Select(d => new NoDisposeRes()
                    {
                        Id = d.Id,
                        Type = 5,
                        CheckDt = d.Dt,
                        CheckType = "红外双视",
                        CheckArea = "压缩机房",
                        CheckItem = d.InfraredPoint,
                        CheckVal = d.Val,
                        CheckImg = d.ImgUrl
                    });
                    all.AddRange(temp1.ToArray());
                }
                // Sorted ascending by check time, as in NoDispose.
                result.data = all.OrderBy(x => x.CheckDt).ToList();
                result.total = all.Count();
            }
            catch (Exception ex)
            {
                result.code = 201;
                result.msg = ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// 预警处理
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel ToDispose(AlertUp request)
        {
            // Marks one alert as handled by writing IsAlert 3 and the given remark to the record
            // with request.Id in the store chosen by request.Type. The code mapping is the one
            // NoDispose uses. A Type outside 1 to 6 updates nothing but still reaches the publish
            // step.
            ResultModel result = new ResultModel();
            try
            {
                if (request.Type == 1)
                {
                    // Update takes a filter and a member-init expression. Only IsAlert and Remark
                    // are named in it, and the matching row is selected by Id alone.
                    obrovoLogService.Update(x => x.Id == request.Id, x => new ObrovoLog() { IsAlert = 3, Remark = request.Remark });
                }
                // Both 2 (low voltage) and 3 (high voltage) go to the power robot store, because
                // NoDispose builds both from that one service.
                if (request.Type == 2 || request.Type == 3)
                {
                    powerRobotService.Update(x => x.Id == request.Id, x => new PowerRobot() { IsAlert = 3, Remark = request.Remark });
                }
                if (request.Type == 4)
                {
                    methaneLogService.Update(x => x.Id == request.Id, x => new MethaneLog() { IsAlert = 3, Remark = request.Remark });
                }
                if (request.Type == 5)
                {
                    infraredLogService.Update(x => x.Id == request.Id, x => new InfraredLog() { IsAlert = 3, Remark = request.Remark });
                }
                if (request.Type == 6)
                {
                    fireaLertService.Update(x => x.Id == request.Id, x => new FireaLert() { IsAlert = 3, Remark = request.Remark });
                }
                // The request is published to the /AlertDispose MQTT topic only after the update
                // call has returned. A failed update therefore skips the publish, and a failed
                // publish still follows a completed update.
                string json = JsonConvert.SerializeObject(request);
                MqttHelper.Publish("/AlertDispose", json);
            }
            catch (Exception ex)
            {
                // Unlike NoDispose, this action reports only the exception message. It returns
                // code 201 whether the update or the publish failed.
                result.code = 201;
                result.msg = ex.Message;
            }

            return result;
        }




    }
}
