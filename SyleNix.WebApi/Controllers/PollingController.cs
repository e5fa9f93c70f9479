/*
 * Returns inspection records one inspection run at a time. Records inside a StartTime window are
 * grouped by Num, and each distinct Num is one page. The window defaults to the current week from
 * TimeTool unless a two-element DateRange is given.
 */
namespace SyleNix.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web.Http;
    using Common;
    using Model.Entity;
    using Model.Request;
    using Model.Response;
    using SyleNix.BLLContainer;
    using SyleNix.IBLL;

    /// <summary>
    /// 巡检记录
    /// </summary>
    public class PollingController : ApiController
    {
        private IPollingService pollingService = Container.Resolve<IPollingService>();

        /// <summary>
        /// 获取所有巡检记录
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<Polling>> GetAll(PollingQuery request)
        {
            var result = new ResultModel<List<Polling>>();
            List<Polling> PollingAll = new List<Polling>();
            DateTime nowTime = DateTime.Now;

            DateTime? startTime = TimeTool.GetTimeStartByType("Week", nowTime);
            DateTime? endTime = TimeTool.GetTimeEndByType("Week", nowTime);
            if (request.DateRange != null && request.DateRange.Count == 2)
            {
                startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }

            Expression<Func<Polling, bool>> filter = w => w.StartTime > startTime && w.StartTime < endTime;

            try
            {
                var list = pollingService.GetModels(filter);

                // With no records, the result goes back with neither data nor total set.
                if (list.Count() < 1)
                {
                   
                    return result;
                }

                // Sorting by StartTime before grouping orders the Num keys by where each run first
                // appears; e.g. keys [5, 7, 9] with Current 2 select Num 7 and a total of 3.
                var arr = list.OrderBy(m => m.StartTime).GroupBy(m => m.Num).Select(p => p.Key).ToList();

                // Current is clamped into 1..key count, so an out-of-range page shows the first or
                // last run.
                if (request.Current < 1)
                {
                    request.Current = 1;
                }

                if (request.Current > arr.Count())
                {
                    request.Current = arr.Count();
                }

                int sNum = (int)arr[request.Current - 1];

                PollingAll = list.Where(x => x.Num == sNum).ToList();

                result.total = arr.Count();
                result.data = PollingAll;
            }
            catch (Exception ex)
            {
                result.code = 201;
                // Errors give code 201 with the full exception text; nothing is logged here.
                result.msg = ex.ToString();
            }

            return result;
        }
    }
}
