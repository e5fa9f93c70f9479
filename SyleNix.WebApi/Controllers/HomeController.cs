/*
 * Sends the site root to the Swagger UI page at /swagger/ui/index.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace SyleNix.WebApi.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return Redirect("/swagger/ui/index");
        }
    }
}
