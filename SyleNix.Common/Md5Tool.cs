using System.Security.Cryptography;
using System.Text;

namespace SyleNix.Common
{
    public static class Md5Tool
    {
        /// <summary>
        /// UTF-8 字节的 MD5，32 位小写十六进制
        /// </summary>
        public static string MD5Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    // Two lowercase hex digits per byte turn the 16-byte hash into 32 characters.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
