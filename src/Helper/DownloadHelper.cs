/*
 * Saves the file at a URL to a local path with a blocking download, disposing the WebClient
 * afterwards.
 */
using System.Net;

namespace ZenleLia.Helper
{
    public static class DownloadHelper
    {
        /// <summary>
        /// 将对象存储中的文件保存到本地
        /// </summary>
        public static void DownloadFromAliYunOss(string url, string path)
        {
            using (WebClient webClient = new WebClient())
            {
                webClient.DownloadFile(url, path);
            }
        }
    }
}
