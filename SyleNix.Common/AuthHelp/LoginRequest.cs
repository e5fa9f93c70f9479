namespace SyleNix.Common.AuthHelp
{
    /// <summary>
    /// Holds the user name and password of one login attempt.
    /// </summary>
    public class LoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
