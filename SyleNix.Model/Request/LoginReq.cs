/*
 * Login request carrying a login name and a password string.
 */
namespace SyleNix.Model.Request
{
    public class LoginReq
    {
        public string LoginName { get; set; }

        public string LoginPwd { get; set; }
    }
}
