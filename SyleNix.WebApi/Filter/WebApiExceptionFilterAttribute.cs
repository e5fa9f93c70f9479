/*
 * Handles exceptions from the actions it decorates: it logs each one under the action's name, then
 * replaces the error with an HTTP 200 answer whose body holds code 201 and the message, so callers
 * have to check code rather than the status.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using SyleNix.Common;
using SyleNix.Model.Response;

namespace SyleNix.WebApi.Filter
{
    /// <summary>
    /// 接口异常：记录日志，返回 code 201 和异常信息
    /// </summary>
    public class WebApiExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var ex = actionExecutedContext.Exception;
            LogHelper.WriteLog(actionExecutedContext.ActionContext.ActionDescriptor.ActionName + ":" + ex.Message, ex);
            var result = new ResultModel { code = 201, msg = ex.Message };
            actionExecutedContext.Response = actionExecutedContext.Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
