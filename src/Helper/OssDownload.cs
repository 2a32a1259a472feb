/*
 * Lists every key in a bucket under a prefix by requesting the bucket's XML listing page by page.
 * It then turns each key into a full download URL on the shared endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZenleLia.Enums;

namespace ZenleLia.Helper
{
    /// <summary>
    /// 对象存储客户端
    /// </summary>
    public class OssDownload
    {
        /// <summary>
        /// 列出 bucket 中以 prefix 开头的对象（包括以 / 结尾的文件夹）的下载地址，请求失败时为空列表
        /// </summary>
        public List<string> GetObjectUrls(string bucketName, string prefix)
        {
            string bucketUrl = InnerConstValue.Endpoint + "/" + bucketName + "/";
            List<string> keys = new List<string>();
            XElement root;
            do//列表被截断时从最后一个对象之后继续列出
            {
                // The marker is the last key collected so far, and empty on the first request, so
                // each page resumes after the previous one. Keys are joined into the URLs
                // unescaped.
                string xml = WebHelper.Get(bucketUrl + "?prefix=" + Uri.EscapeDataString(prefix) + "&marker=" + Uri.EscapeDataString(keys.LastOrDefault() ?? ""));
                // A null reply on any page throws away the pages already read, so callers get an
                // empty list, never a partial one.
                if (xml == null) return new List<string>();
                root = XDocument.Parse(xml).Root;
                keys.AddRange(root.Elements("Contents").Select(m => (string)m.Element("Key")));
            } while ((string)root.Element("IsTruncated") == "true");
            return keys.Select(m => bucketUrl + m).ToList();
        }
    }
}
