/*
 * Exposes camera-check records over HTTP POST, with each action delegating to an
 * ICheckCameraService resolved from the container. GetAll builds paging values and a LINQ
 * predicate, then asks the service for one page and, separately, for the matching count. The other
 * actions pass an id or model straight through and return an otherwise empty result wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;
using SyleNix.Common;
using SyleNix.BLLContainer;
using SyleNix.IBLL;
using SyleNix.WebApi.Filter;
using System.Linq.Expressions;

namespace SyleNix.WebApi.Controllers
{
     [WebApiExceptionFilter]
    public class CheckCameraController : ApiController
    {
        /// <summary>
        /// This is a field initializer, so the service is resolved once per controller instance,
        /// before any action runs.
        /// </summary>
        ICheckCameraService checkCameraService = Container.Resolve<ICheckCameraService>();

        [HttpPost]
        public ResultModel<List<CheckCamera>> GetAll(CheckCameraQuery request)
        {
            var result = new ResultModel<List<CheckCamera>>();
            var list = new List<CheckCamera>();
            // Non-positive paging inputs fall back to page 1 with 1000 rows; for example, Current
            // 0 and PageSize 0 yield the first 1000 records by SortNo.
            var current = request.Current > 0 ? request.Current : 1;
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;
            Expression<Func<CheckCamera, int>> order = c => (int)c.SortNo;
            bool isAsc = true;
            // Starting from an always-true predicate lets optional filters be appended with And
            // without a special first case.
            Expression<Func<CheckCamera, bool>> expression = c => true;
            if (request.Point != null)
            {
                expression = expression.And(c => c.Point.Contains(request.Point));
            }
            int total;
            try
            {
                list = checkCameraService.GetModelsByPage(pageSize, current, isAsc, order, expression, out total).ToList();
            }
            catch (Exception ex)
            {
                // On failure the caller gets code 201 with the exception message and no data, and
                // the exception is logged under this method's name.
                result.code = 201;
                result.msg = ex.Message;
                LogHelper.WriteLog(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);

                return result;
            }
            result.data = list;
            // The total comes from a second count query over the same predicate, not from the out
            // value of the page call.
            result.total = checkCameraService.GetNums(expression);
            return result;
        }
        [HttpPost]
        public ResultModel Add(CheckCamera model)
        {
            var result = new ResultModel();
            checkCameraService.Add(model);
            return result;
        }
        [HttpPost]
        public ResultModel<CheckCamera> GetOne(QueryByID request)
        {
            var result = new ResultModel<CheckCamera>();
            CheckCamera model = checkCameraService.GetOne(request.Id);
            result.data = model;
            return result;
        }
        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            var result = new ResultModel();
            checkCameraService.Delete(request.Id);
            return result;
        }
        [HttpPost]
        public ResultModel Update(CheckCamera model)
        {
            var result = new ResultModel();
            checkCameraService.Update(model);
            return result;
        }
    }
}
