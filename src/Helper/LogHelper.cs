/*
 * Writes timestamped lines to a local log file and sends exception reports to a remote endpoint
 * without blocking the caller.
 */
using System;
using System.Reflection;
using ZenleLia.Helper;
using ZenleLia.Model;

namespace ZenleLia.Helper
{
    public class LogHelper
    {
        public static void Write(string msg)
        {
            string rootPath = AppDomain.CurrentDomain.BaseDirectory;

            // Appends to Log.txt beside the executable, creating it if absent, one "yyyy-MM-dd
            // HH:mm:ss：message" line per call.
            string path = System.IO.Path.Combine(rootPath, "Log.txt");
            msg = String.Format("{0}：{1}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), msg);
            System.IO.File.AppendAllText(path, msg);
        }
        /// <summary>
        /// 将异常上传到服务器
        /// </summary>
        public static void ExceptionUpload2Server(string msg)
        {
            // Reports user id 0 when no account is signed in.
            var exp = new ClientException
            {
                UserId = ProgramConstant.CurAccount == null ? 0 : ProgramConstant.CurAccount.Id,
                Version = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                OS = OSHelper.GetOS().ToString(),
                ExpDetail= msg,
                SubmitTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")

            };

            // Posts on a thread-pool thread so the caller does not wait for the request.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(delegate (object s)
            {
                WebHelper.Post("http://api.example/exception/post", exp);

            }));

        }
    }
}
