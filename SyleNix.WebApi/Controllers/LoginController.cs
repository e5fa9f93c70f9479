/*
 * Issues a JWT when the supplied user name and password equal the TokenUserName and TokenPassword
 * app settings, and returns a LoginResult holding either the token or a failure message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using SyleNix.Common.AuthHelp;

namespace SyleNix.WebApi.Controllers
{
    public class LoginController : ApiController
    {

        /// <summary>
        /// NonAction stops Web API from routing requests to this method, so only direct calls reach
        /// it.
        /// </summary>
        [NonAction]
        public LoginResult GetToken(LoginRequest request)
        {
            LoginResult lr = new LoginResult();

            if (request.UserName == ConfigurationManager.AppSettings["TokenUserName"] && request.Password == ConfigurationManager.AppSettings["TokenPassword"])
            {
                try
                {
                    // The exp claim is a Unix time 100 seconds after the current UTC time, so each
                    // token is short-lived.
                    var payload = new Dictionary<string, object>()
                    {
                        {"username",request.UserName},
                        {"exp",DateTimeOffset.UtcNow.AddSeconds(100).ToUnixTimeSeconds()},
                    };
                    lr.Token = JwtToken.CreateJWT(payload);
                    lr.Success = true;
                }
                catch (Exception ex)
                {
                    lr.Message = ex.Message;
                    lr.Success = false;
                }
            }
            else
            {
                // A credential mismatch gives the fixed message "fail", while token-creation
                // errors pass their exception message through.
                lr.Message = "fail";
                lr.Success = false;
            }

            return lr;
        }
    }
}
