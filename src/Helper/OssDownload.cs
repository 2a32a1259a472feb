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
            string xml = WebHelper.Get(bucketUrl + "?prefix=" + Uri.EscapeDataString(prefix));
            if (xml == null) return new List<string>();
            return XDocument.Parse(xml).Root.Elements("Contents")
                .Select(m => bucketUrl + (string)m.Element("Key"))
                .ToList();
        }
    }
}
