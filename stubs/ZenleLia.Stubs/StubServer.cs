// Stand-in for the client's servers (web API and object storage), not the real services.
// It only lets the client sign in, read product versions, post exceptions and download products.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZenleLia.Stubs
{
    /// <summary>
    /// 服务器替身：账户登录、产品版本、异常上报与对象存储
    /// </summary>
    public class StubServer : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        private readonly string _DataPath;
        private readonly object _LogLock = new object();

        /// <param name="dataPath">数据目录：accounts.json、versions.json、oss/{bucket}/</param>
        /// <param name="prefix">监听地址，如 http://127.0.0.1:8080/</param>
        public StubServer(string dataPath, string prefix)
        {
            _DataPath = dataPath;
            _Listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _Listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _Listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _Listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(s => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            try
            {
                if (request.HttpMethod == "POST" && path == "/account/login")
                    Answer(context, 200, Login(body));
                else if (request.HttpMethod == "POST" && path == "/exception/post")
                {
                    lock (_LogLock) File.AppendAllText(Path.Combine(_DataPath, "exceptions.log"), body + Environment.NewLine);
                    Answer(context, 200, "true");
                }
                else if (path == "/rehabilitation/version")
                    Answer(context, 200, File.ReadAllText(Path.Combine(_DataPath, "versions.json")));
                else
                    Storage(context, path.TrimStart('/'));
            }
            catch (Exception ex)
            {
                // 应答已开始（客户端取消下载）时不能再改状态码，只断开该连接
                try { Answer(context, 500, ex.Message); }
                catch (Exception) { context.Response.Abort(); }
            }
        }

        /// <summary>
        /// 比对 accounts.json 中的登录名与密码
        /// </summary>
        private string Login(string body)
        {
            JObject login = JObject.Parse(body);
            JObject account = JArray.Parse(File.ReadAllText(Path.Combine(_DataPath, "accounts.json")))
                .OfType<JObject>()
                .FirstOrDefault(m => (string)m["LoginName"] == (string)login["LoginName"] && (string)m["Password"] == (string)login["Password"]);
            if (account == null)
                return JsonConvert.SerializeObject(new { State = false, StateMsg = "Wrong account or password" });
            account.Remove("Password");
            return JsonConvert.SerializeObject(new { State = true, StateMsg = Guid.NewGuid().ToString("N"), Account = account });
        }

        /// <summary>
        /// 对象存储：{bucket}/?prefix=P 列出对象，{bucket}/{key} 下载对象
        /// </summary>
        private void Storage(HttpListenerContext context, string path)
        {
            int slash = path.IndexOf('/');
            string bucket = slash < 0 ? path : path.Substring(0, slash);
            string key = slash < 0 ? "" : path.Substring(slash + 1);
            string bucketPath = Path.Combine(_DataPath, "oss", bucket);
            if (bucket.Length == 0 || !Directory.Exists(bucketPath))
            {
                Answer(context, 404, "NoSuchBucket");
            }
            else if (key.Length == 0)
            {
                string prefix = context.Request.QueryString["prefix"] ?? "";
                // This stub returns every key in one reply. It ignores the marker parameter and
                // never writes IsTruncated, so OssDownload's paging loop runs once here. Object
                // stores that answer with ListBucketResult cap each page, commonly at 1000 keys,
                // and resume after the marker.
                var keys = Directory.GetDirectories(bucketPath, "*", SearchOption.AllDirectories).Select(m => Key(bucketPath, m) + "/")
                    .Concat(Directory.GetFiles(bucketPath, "*", SearchOption.AllDirectories).Select(m => Key(bucketPath, m)))
                    .Where(m => m.StartsWith(prefix, StringComparison.Ordinal))
                    .OrderBy(m => m, StringComparer.Ordinal);
                var xml = new XElement("ListBucketResult",
                    new XElement("Name", bucket),
                    new XElement("Prefix", prefix),
                    keys.Select(m => new XElement("Contents", new XElement("Key", m))));
                Answer(context, 200, xml.ToString());
            }
            else if (File.Exists(Path.Combine(bucketPath, key)))
            {
                byte[] data = File.ReadAllBytes(Path.Combine(bucketPath, key));
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
            else
            {
                Answer(context, 404, "NoSuchKey");
            }
        }

        private static string Key(string bucketPath, string path)
        {
            return path.Substring(bucketPath.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        private static void Answer(HttpListenerContext context, int status, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
