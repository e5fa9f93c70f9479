/*
 * Exposes create, read, update and delete actions for Points records through IPointsService.
 * GetAll builds an expression filter from optional Parameter and IsPolling values. It passes that
 * filter to GetModelsByPage for the page and to GetNums for the total. The write actions return a
 * fresh ResultModel and leave exceptions to the WebApiExceptionFilter attribute.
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
    using SyleNix.WebApi.Filter;

    /// <summary>
    /// 参数信息
    /// </summary>
    [WebApiExceptionFilter]
    public class PointsController : ApiController
    {
        private IPointsService pointsService = Container.Resolve<IPointsService>();

        /// <summary>
        /// 获取所有点位
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<Points>> GetAll(PointsQuery request)
        {
            int count;
            var result = new ResultModel<List<Points>>();
            List<Points> list = new List<Points>();
            // Non-positive Current or PageSize fall back to page 1 with 1000 rows per page.
            int current = request.Current > 0 ? request.Current : 1;
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;
            Expression<Func<Points, int>> order = (c) => c.Id;
            bool isAsc = true;
            
            // Starts as always true so each optional condition can be appended with And.
            Expression<Func<Points, bool>> filter = (c) => true;
            if (request.Parameter != null)
            {
                // Substring match on Parameter; a null Parameter adds no condition.
                filter = filter.And(c => c.Parameter.Contains(request.Parameter));
            }

            if (request.IsPolling.HasValue)
            {
                // Applied only when IsPolling has a value, so a null IsPolling returns records
                // with any IsPolling.
                filter = filter.And(c => c.IsPolling == request.IsPolling);
            }

            try
            {
                list = pointsService.GetModelsByPage(pageSize, current, isAsc, order, filter, out count).ToList();
            }
            catch (Exception ex)
            {
                result.code = 201;
                // Only the exception message is returned here, not the full exception text.
                result.msg = ex.Message;
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }
          
            result.data = list;
            // The total comes from a separate count over the same filter; the out count from
            // paging is not used.
            result.total = pointsService.GetNums(filter);

            return result;
        }

        /// <summary>
        /// 新增点位
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel Add(Points model)
        {
            var result = new ResultModel();
            // These actions set no result code; success means no exception reached the filter.
            pointsService.Add(model);
            return result;
        }
        
        /// <summary>
        /// 删除点位信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            var result = new ResultModel();
            pointsService.Delete(request.Id);
            return result;
        }

        /// <summary>
        /// 编辑点位信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel Update(Points model)
        {
            var result = new ResultModel();
            pointsService.Update(model);
            return result;
        }
    }
}
