/*
 * Reads four appSettings entries from the application configuration file, one key per method, with
 * no caching or defaults.
 */
using System.Configuration;

namespace ZenleLia.Helper
{
    /// <summary>
    /// 读取 App.config 中的对象存储配置
    /// </summary>
    public static class GetConfigerHelper
    {
        public static string GetEndpoint()
        {
            // AppSettings returns null for a missing key, so every getter here can return null and
            // callers must handle it.
            return ConfigurationManager.AppSettings["Endpoint"];
        }

        public static string GetBucketName()
        {
            return ConfigurationManager.AppSettings["BucketName"];
        }

        /// <summary>
        /// 软件文件的目录前缀
        /// </summary>
        public static string GettemStrSoftware()
        {
            return ConfigurationManager.AppSettings["temStrSoftware"];
        }

        /// <summary>
        /// 更新文件的目录前缀
        /// </summary>
        public static string GettemStrUpdate()
        {
            return ConfigurationManager.AppSettings["temStrUpdate"];
        }
    }
}
