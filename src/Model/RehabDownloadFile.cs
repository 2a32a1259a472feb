/*
 * Downloads a product's entries one by one on a background thread into a folder named after the
 * product, beside the config file. Progress is measured against the sizes listed with each URL.
 * Start writes the URL list to the config file, which is deleted only after every entry has
 * finished. Each completed file's path is appended to a list file beside it. Stop sets a flag that
 * the worker checks between buffer reads and after each entry, and reporting ends once the worker
 * sees it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ZenleLia.Helper;

namespace ZenleLia.Model
{
    /// <summary>
    /// 康复训练下载：把对象存储中的软件与更新文件下载到产品目录
    /// </summary>
    public class RehabDownloadFile
    {
        private readonly string _Name;
        private readonly string _ConfigPath;//下载配置文件，存放正在下载的链接
        private readonly List<string> _Urls;
        private readonly Action<float, long> _Progress;
        private readonly string _ProductPath;//产品目录
        private readonly string _LoadedFileListPath;//已下载文件列表
        private volatile bool _Stopped = false;

        /// <param name="name">产品名称（EName）</param>
        /// <param name="configPath">下载配置文件，与产品目录同级</param>
        /// <param name="urls">"下载地址,估计大小"，以 / 结尾的地址为文件夹</param>
        /// <param name="progress">进度（全部完成时为 1，失败时为 -1）与下载速度（字节/秒）</param>
        public RehabDownloadFile(string name, string configPath, List<string> urls, Action<float, long> progress)
        {
            _Name = name;
            _ConfigPath = configPath;
            _Urls = urls;
            _Progress = progress;
            // For a config file in folder F and the name A, the product folder is F/A and the
            // finished-file list is F/A.txt.
            string folder = Path.GetDirectoryName(configPath);
            _ProductPath = Path.Combine(folder, name);
            _LoadedFileListPath = Path.Combine(folder, name + ".txt");
        }

        /// <summary>
        /// 在后台线程开始下载
        /// </summary>
        public bool Start()
        {
            // The config file is written before the thread starts. It stays on disk if the run
            // fails or is stopped.
            File.WriteAllLines(_ConfigPath, _Urls);
            new Thread(Download) { IsBackground = true }.Start();
            return true;
        }

        /// <summary>
        /// 停止下载，之后不再报告进度
        /// </summary>
        public void Stop()
        {
            _Stopped = true;
        }

        private void Download()
        {
            try
            {
                // Sizes are the numbers after the last comma. The total is at least 1, so the
                // ratio below never divides by zero. A size that fails to parse throws before
                // anything downloads and is reported as -1.
                long total = Math.Max(1, _Urls.Sum(m => GetSize(m))), done = 0, received = 0;
                Stopwatch watch = Stopwatch.StartNew();
                foreach (string line in _Urls)
                {
                    // The URL is everything before the last comma, so a URL may itself contain
                    // commas.
                    string url = line.Substring(0, line.LastIndexOf(','));
                    string path = Path.Combine(_ProductPath, GetRelativePath(url));
                    // Folder entries are only created, but their listed size still counts toward
                    // done.
                    if (url.EndsWith("/"))
                    {
                        Directory.CreateDirectory(path);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (WebResponse response = WebRequest.Create(url).GetResponse())
                        using (Stream input = response.GetResponseStream())
                        using (FileStream output = File.Create(path))
                        {
                            byte[] buffer = new byte[81920];
                            int count;
                            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                // A stop in mid-file leaves a partial file on disk that is never
                                // added to the list.
                                if (_Stopped) return;
                                output.Write(buffer, 0, count);
                                received += count;
                            }
                        }
                        File.AppendAllText(_LoadedFileListPath, path + Environment.NewLine);
                    }
                    done += GetSize(line);
                    if (_Stopped) return;
                    // Progress is capped at 0.99 so that 1 comes only after the config file is
                    // deleted. Speed is bytes received × 1000 / elapsed ms, e.g. 2,000,000 bytes
                    // in 4000 ms gives 500,000 B/s.
                    _Progress(Math.Min(0.99f, (float)done / total), received * 1000 / Math.Max(1, watch.ElapsedMilliseconds));
                }
                File.Delete(_ConfigPath);
                if (!_Stopped) _Progress(1, received * 1000 / Math.Max(1, watch.ElapsedMilliseconds));
            }
            catch (Exception ex)
            {
                LogHelper.Write("Function:RehabDownloadFile.Download;Exception:" + ex.ToString());
                // Any exception ends the whole run. Files already written stay on disk, and -1 is
                // reported unless the run was stopped.
                if (!_Stopped) _Progress(-1, 0);
            }
        }

        private static long GetSize(string line)
        {
            return long.Parse(line.Substring(line.LastIndexOf(',') + 1));
        }

        /// <summary>
        /// 文件在产品目录中的路径：软件在 {temStrSoftware}{name}/ 之后，更新在 {temStrUpdate}{name}/{version}/ 之后
        /// </summary>
        private string GetRelativePath(string url)
        {
            // A URL containing the software prefix keeps everything after it. Otherwise, the first
            // path segment after the update prefix (the version) is dropped as well. For example,
            // update prefix …/A/ with …/A/2/bin/x.dll gives bin/x.dll, using the platform
            // separator.
            string software = GetConfigerHelper.GettemStrSoftware() + _Name + "/";
            string update = GetConfigerHelper.GettemStrUpdate() + _Name + "/";
            string relative;
            int index = url.IndexOf(software);
            if (index >= 0)
            {
                relative = url.Substring(index + software.Length);
            }
            else
            {
                relative = url.Substring(url.IndexOf(update) + update.Length);
                relative = relative.Substring(relative.IndexOf('/') + 1);
            }
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
