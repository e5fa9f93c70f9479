/*
 * Manages PollingSet records through IPollingSetService. It offers a paged list ordered by
 * StartTime and add, delete and update actions that pass the model or Id straight to the service.
 * No condition narrows the list, and the total comes from a separate count.
 */
namespace SyleNix.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Web.Http;
    using Common;
    using Model.Entity;
    using Model.Request;
    using Model.Response;
    using SyleNix.BLLContainer;
    using SyleNix.IBLL;

    /// <summary>
    /// 巡检设置
    /// </summary>
    public class PollingSetController : ApiController
    {
        private IPollingSetService pollingSetService = Container.Resolve<IPollingSetService>();

        /// <summary>
        /// 获取所有巡检设置
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<PollingSet>> GetAll(BaseQuery request)
        {
            int count;
            var result = new ResultModel<List<PollingSet>>();
            List<PollingSet> PollingSetAll = new List<PollingSet>();
            // Non-positive paging values become page 1 with 1000 rows.
            int current = request.Current > 0 ? request.Current : 1;
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;
            // StartTime is a string, so the order is textual rather than by time value.
            Expression<Func<PollingSet, string>> order = (c) => c.StartTime;
            bool isAsc = true;

            // The always-true filter returns every row and is reused for the GetNums total.
            Expression<Func<PollingSet, bool>> filter = (c) => true;

            try
            {
                PollingSetAll = pollingSetService.GetModelsByPage(pageSize, current, isAsc, order, filter, out count).ToList();
            }
            catch (Exception ex)
            {
                result.code = 201;
                // On failure the message goes to msg, the error is logged and data stays unset.
                result.msg = ex.Message;
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }

            result.data = PollingSetAll;
            // Counts through the service again instead of using count from the paging call.
            result.total = pollingSetService.GetNums(filter);
            return result;
        }

        /// <summary>
        /// 新增巡检设置
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel Add(PollingSet model)
        {
            var result = new ResultModel();
            // This class has no exception filter attribute and these actions catch nothing, so
            // service errors escape the action; no result code is set on success.
            pollingSetService.Add(model);
            return result;
        }

        /// <summary>
        /// 删除巡检设置
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            var result = new ResultModel();
            pollingSetService.Delete(request.Id);
            return result;
        }

        /// <summary>
        /// 编辑巡检设置
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel Update(PollingSet model)
        {
            var result = new ResultModel();
            pollingSetService.Update(model);
            return result;
        }
    }
}
