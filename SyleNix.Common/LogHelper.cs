using System;
using System.IO;

namespace SyleNix.Common
{
    /// <summary>
    /// 错误日志，按天写入程序目录下的 Log 文件夹
    /// </summary>
    public static class LogHelper
    {
        private static readonly object FileLock = new object();

        public static void WriteLog(string info, Exception ex)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            // The lock keeps concurrent writers in this process from interleaving entries in the
            // day's file.
            lock (FileLock)
            {
                Directory.CreateDirectory(dir);
                // The file name uses the local date, so a new file starts at midnight.
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + info + Environment.NewLine + ex + Environment.NewLine);
            }
        }
    }
}
