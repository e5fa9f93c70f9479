/*
 * Sets up Web API at application start, with JSON as the only format and routes of the form
 * api/{controller}/{action}/{id}, so the action name in the path chooses the controller method.
 */
using System.Web.Http;
using Newtonsoft.Json.Serialization;

namespace SyleNix.WebApi
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // 只返回 JSON；[Serializable] 的实体按属性而不是字段序列化
            config.Formatters.Remove(config.Formatters.XmlFormatter);
            ((DefaultContractResolver)config.Formatters.JsonFormatter.SerializerSettings.ContractResolver).IgnoreSerializableAttribute = true;

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
