namespace SyleNix.Common.AuthHelp
{
    /// <summary>
    /// Outcome of a login attempt: success flag, message and token.
    /// </summary>
    public class LoginResult
    {
        public string Token { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
