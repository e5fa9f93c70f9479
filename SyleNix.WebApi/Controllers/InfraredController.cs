/*
 * Exposes infrared records over HTTP POST through an IInfraredService resolved per controller
 * instance. GetAll splits records into two disjoint sets by site, pages them, and reports the page
 * call's own total. The remaining actions pass an id or model straight to the service.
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
    public class InfraredController : ApiController
    {
        IInfraredService infraredService = Container.Resolve<IInfraredService>();

        [HttpPost]
        public ResultModel<List<Infrared>> GetAll(BaseQuery request)
        {
            var result = new ResultModel<List<Infrared>>();
            var list = new List<Infrared>();
            var current = request.Current > 0 ? request.Current : 1;
            // Non-positive paging inputs fall back to page 1 of 1000 rows, ordered by Id.
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;
            Expression<Func<Infrared, int>> order = c=>c.Id;
            bool isAsc = true;
            Expression<Func<Infrared, bool>> expression = c => true;
            // Site 91 keeps only names containing the literal, and any other Site value keeps only
            // names that lack it, so the two views never overlap.
            if (request.Site==91)//泾阳
            {
                expression = expression.And(c => c.InfraredName.Contains("泾阳"));
            }
            else
            {
                expression = expression.And(c => !c.InfraredName.Contains("泾阳"));
            }

            int total;
            try
            {
                list = infraredService.GetModelsByPage(pageSize, current, isAsc, order,expression,  out total).ToList();
            }
            catch (Exception ex)
            {
                result.code = 201;
                // The message returned is the full ex.ToString(), which includes the exception
                // type and stack trace. The log records only ex.Message alongside the exception.
                result.msg = ex.ToString();
                LogHelper.WriteLog(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);

                return result;
            }
            result.data = list;
            // The total is the out value from the page call, so no second count query runs, and
            // success is marked explicitly with code 200.
            result.total = total;
            result.code = 200;
            return result;
        }
        /// <summary>
        /// Add, GetOne, Delete and Update return an otherwise empty wrapper, and any exception from
        /// the service is not caught in these actions.
        /// </summary>
        [HttpPost]
        public ResultModel Add(Infrared model)
        {
            var result = new ResultModel();
            infraredService.Add(model);
            return result;
        }
        [HttpPost]
        public ResultModel<Infrared> GetOne(QueryByID request)
        {
            var result = new ResultModel<Infrared>();
            Infrared model = infraredService.GetOne(request.Id);
            result.data = model;
            return result;
        }
        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            var result = new ResultModel();
            infraredService.Delete(request.Id);
            return result;
        }
        [HttpPost]
        public ResultModel Update(Infrared model)
        {
            var result = new ResultModel();
            infraredService.Update(model);
            return result;
        }
    }
}
