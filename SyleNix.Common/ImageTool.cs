using System.IO;

namespace SyleNix.Common
{
    public static class ImageTool
    {
        /// <summary>
        /// 读取本地图片文件的字节
        /// </summary>
        public static byte[] GetFileData_local(string path)
        {
            // Loads the whole file into memory; a missing file throws.
            return File.ReadAllBytes(path);
        }
    }
}
