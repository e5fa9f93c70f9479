/*
 * Returns ObrovoPoint records page by page, optionally restricted to one Type. A successful query
 * returns code 200 with the total from the paging call. A failed query returns code 201 with the
 * exception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Http;
using SyleNix.BLLContainer;
using SyleNix.Common;
using SyleNix.IBLL;
using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;

namespace SyleNix.WebApi.Controllers
{
    public class ObrovoPointController : ApiController
    {
        private IObrovoPointService obrovoPointService = BLLContainer.Container.Resolve<IObrovoPointService>();

        [HttpPost]
        public ResultModel<List<ObrovoPoint>> GetAll(Model.Request.ObrovoPointQuery request)
        {
            int total;
            ResultModel<List<ObrovoPoint>> ret = new ResultModel<List<ObrovoPoint>>();
            List<Model.Entity.ObrovoPoint> data = new List<Model.Entity.ObrovoPoint>();
            // Non-positive values fall back to page 1 and 1000 rows; for example, PageSize 0 with
            // Current 2 gives the second page of 1000.
            int page = (request.Current > 0) ? request.Current : 1;
            int pageSize = (request.PageSize > 0) ? request.PageSize : 1000;
            Expression<Func<Model.Entity.ObrovoPoint, int>> order = (c) => c.Id;
            Boolean isAsc = true;
            // The query starts from an always-true predicate, so a request with no Type returns
            // every point.
            Expression<Func<Model.Entity.ObrovoPoint, bool>> exp_query = (c=>true);
            if (request.Type!=null)
            {
                // When Type is set, only rows whose Type equals it are kept; there is no range or
                // partial matching.
                exp_query = exp_query.And(c => c.Type ==request.Type);
            }
            try
            {
                data = obrovoPointService.GetModelsByPage<int>(pageSize, page, isAsc, order, exp_query, out total).ToList();
            }
            catch (Exception ex)
            {
                // On failure, data stays empty and the full exception text is returned in msg,
                // after the error is logged.
                ret.code = 201;
                ret.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return ret;
            }
            ret.data = data;
            // The total is the paging call's out value rather than a separate count query.
            ret.total = total;
            ret.code = 200;
            return ret;
        }
    }
}
