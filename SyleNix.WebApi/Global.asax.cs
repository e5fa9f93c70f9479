/*
 * Registers Web API first, so its api/... routes come before the MVC catch-all pattern in the
 * shared route table.
 */
using System.Web.Http;
using System.Web.Routing;

namespace SyleNix.WebApi
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
