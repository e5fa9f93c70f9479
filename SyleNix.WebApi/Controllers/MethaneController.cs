/*
 * Exposes Methane records over HTTP. GetAll pages through the records, filtered by site only. Add,
 * Delete and Update pass the request body straight to the resolved service. Only GetAll catches
 * exceptions and reports code 201. The other three actions return a new ResultModel without
 * inspecting what the service did, and any exception the service raises leaves the action.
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
    public class MethaneController : ApiController
    {
        private IMethaneService methaneService = BLLContainer.Container.Resolve<IMethaneService>();

        [HttpPost]
        public ResultModel<List<Methane>> GetAll(Model.Request.BaseQuery request)
        {
            int total;
            ResultModel<List<Methane>> ret = new ResultModel<List<Methane>>();
            List<Model.Entity.Methane> data = new List<Model.Entity.Methane>();
            // Non-positive paging values default to page 1 and 1000 rows.
            int page = (request.Current > 0) ? request.Current : 1;
            int pageSize = (request.PageSize > 0) ? request.PageSize : 1000;
            Expression<Func<Model.Entity.Methane, int>> order = (c) => c.Id;
            Boolean isAsc = true;
            // The query starts from an always-true predicate so the site clause can be appended
            // with And like any other clause.
            Expression<Func<Model.Entity.Methane, bool>> exp_query = (c => true);
            // Site 91 keeps names containing the literal, and every other value keeps only names
            // without it.
            if (request.Site == 91)
            {
                exp_query = exp_query.And(c => c.MethaneName.Contains("泾阳"));
            }
            else
            {
                exp_query = exp_query.And(c => !c.MethaneName.Contains("泾阳"));
            }
            try
            {
                data = methaneService.GetModelsByPage<int>(pageSize, page, isAsc, order, exp_query, out total).ToList();
            }
            catch (Exception ex)
            {
                ret.code = 201;
                ret.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return ret;
            }
            ret.data = data;
            // The total is a separate count over the same predicate, independent of the page that
            // was returned.
            ret.total = methaneService.GetNums(exp_query);
            return ret;
        }
        [HttpPost]
        public ResultModel Add(Methane model)
        {
            ResultModel ret = new ResultModel();
            methaneService.Add(model);
            return ret;
        }
        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            ResultModel ret = new ResultModel();
            // Only the Id of the request is used.
            methaneService.Delete(request.Id);
            return ret;
        }
        [HttpPost]
        public ResultModel Update(Methane model)
        {
            ResultModel ret = new ResultModel();
            methaneService.Update(model);
            return ret;
        }
    }
}
