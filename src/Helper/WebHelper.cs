/*
 * Sends HTTP GET and POST requests through WebRequest and returns the response body as text. Any
 * failure, including error status codes that GetResponse raises as WebException, is swallowed and
 * returned as null, so callers must check for null rather than catch. The generic Post serializes
 * its argument to JSON with Json.NET and hands it to the string overload.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ZenleLia.Helper
{
    public class WebHelper
    {
        public static string Get(string uri)
        {
            try
            {
                WebRequest request = WebRequest.Create(uri);
                request.Method = "get";
                request.ContentType = "text/json";

                using (WebResponse wr = request.GetResponse())
                {
                    using (Stream strem = wr.GetResponseStream())
                    {
                        // StreamReader decodes as UTF-8 by default, switching only when the body
                        // starts with a byte order mark.
                        StreamReader sr = new StreamReader(strem);
                        string text = sr.ReadToEnd();
                        return text;
                    }
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        public static string Post(string uri, string body)
        {
            try
            {

                WebRequest request = WebRequest.Create(uri);
                request.Method = "post";
                request.ContentType = "text/json";

                using (Stream stream = request.GetRequestStream())
                {
                    // The body is encoded as UTF-8, and the request stream is closed before
                    // GetResponse sends the request.
                    byte[] data = Encoding.GetEncoding("utf-8").GetBytes(body);
                    stream.Write(data, 0, data.Length);
                }

                using (WebResponse wr = request.GetResponse())
                {
                    using (Stream strem = wr.GetResponseStream())
                    {
                        StreamReader sr = new StreamReader(strem);
                        string text = sr.ReadToEnd();
                        return text;
                    }
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        public static string Post<T>(string uri, T obj)
            where T : class
        {
            var json = JsonConvert.SerializeObject(obj);
            return Post(uri, json);
        }
    }
}
