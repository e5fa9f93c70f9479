using System.IO;

namespace SyleNix.Common
{
    internal static class StreamTool
    {
        /// <summary>
        /// 读满 count 个字节；对方断开则抛出 IOException
        /// </summary>
        internal static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                // Read may return fewer bytes than asked for, so keep reading until count is
                // reached.
                int n = stream.Read(buffer, read, count - read);
                // Zero means the peer closed the stream.
                if (n == 0)
                {
                    throw new IOException("连接已被对方断开");
                }
                read += n;
            }
            return buffer;
        }
    }
}
