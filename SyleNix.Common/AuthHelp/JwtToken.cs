using System.Collections.Generic;
using System.Configuration;
using JWT;
using JWT.Algorithms;
using JWT.Serializers;

namespace SyleNix.Common.AuthHelp
{
    /// <summary>
    /// 生成 JWT（HS256），密钥为 appSettings 中的 JwtSecret
    /// </summary>
    public static class JwtToken
    {
        public static string CreateJWT(Dictionary<string, object> payload)
        {
            // A new HS256 encoder is made per call; the payload is serialized with Json.NET and
            // Base64Url-encoded.
            IJwtEncoder encoder = new JwtEncoder(new HMACSHA256Algorithm(), new JsonNetSerializer(), new JwtBase64UrlEncoder());
            return encoder.Encode(payload, ConfigurationManager.AppSettings["JwtSecret"]);
        }
    }
}
