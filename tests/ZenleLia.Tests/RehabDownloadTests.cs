/*
 * Runs the downloader end to end against a local StubServer that serves the test output's data
 * folder at the configured endpoint. Each test watches the progress callback and waits on a
 * ManualResetEvent. RehabDownloadFile reports the outcome through that callback after Start
 * returns: a fraction of 1 when it has finished, a negative fraction when it has failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZenleLia.Helper;
using ZenleLia.Model;
using ZenleLia.Stubs;

namespace ZenleLia.Tests
{
    /// <summary>
    /// 对着本机的服务器替身（App.config 的 Endpoint）下载
    /// </summary>
    public class RehabDownloadTests
    {
        private static readonly string Bucket = GetConfigerHelper.GetBucketName();

        [Fact]
        public void SoftwareAndUpdateLandInTheProductFolder()
        {
            // A fresh GUID-named temp folder keeps runs apart; the product folder and the
            // ElvaTra-S1.txt list are expected next to the config path inside it.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string config = Path.Combine(folder, "ElvaTra-S1.config");
            var progress = new List<float>();
            var finished = new ManualResetEvent(false);

            using (var server = new StubServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), GetConfigerHelper.GetEndpoint() + "/"))
            {
                server.Start();
                // 与 btn_ProductsItem 一样：软件目录与版本 1 的更新目录，每个链接附估计大小
                var oss = new OssDownload();
                // Folder entries (ending in "/") get size 0 and files an estimated 600000, giving
                // the "url,size" form the downloader is handed.
                List<string> urls = oss.GetObjectUrls(Bucket, "Software/ElvaTra-S1/")
                    .Concat(oss.GetObjectUrls(Bucket, "Update/ElvaTra-S1/1/"))
                    .Select(m => m + (m.EndsWith("/") ? ",0" : ",600000"))
                    .ToList();
                var download = new RehabDownloadFile("ElvaTra-S1", config, urls, (fraction, speed) =>
                {
                    // The callback runs off the test thread, so the list is locked while adding.
                    lock (progress) progress.Add(fraction);
                    if (fraction == 1) finished.Set();
                });

                Assert.True(download.Start());
                Assert.True(finished.WaitOne(TimeSpan.FromSeconds(30)));
            }

            string product = Path.Combine(folder, "ElvaTra-S1");
            string[] files = { Path.Combine(product, "S1.exe"), Path.Combine(product, "data", "words.txt"), Path.Combine(product, "readme.txt") };
            // The list file must name exactly these three paths in this order, including the file
            // under a nested data folder.
            Assert.Equal(files, File.ReadAllLines(Path.Combine(folder, "ElvaTra-S1.txt")));
            Assert.Equal("ba\npa\nma\n", File.ReadAllText(files[1]));
            // Exactly one report reaches 1 and it is the last one, so nothing arrives after
            // completion; the config file must also be gone once done.
            Assert.Equal(new[] { 1f }, progress.Where(m => m >= 1));
            Assert.Equal(1f, progress.Last());
            Assert.False(File.Exists(config));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AFileMissingOnTheServerIsReportedAsAFailedDownload()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var failed = new ManualResetEvent(false);

            using (var server = new StubServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), GetConfigerHelper.GetEndpoint() + "/"))
            {
                server.Start();
                // The stub's data folder has no such object, so the download must end in a
                // negative fraction rather than hang or make Start return false.
                var urls = new List<string> { GetConfigerHelper.GetEndpoint() + "/" + Bucket + "/Software/ElvaTra-S1/missing.dll,600000" };
                var download = new RehabDownloadFile("ElvaTra-S1", Path.Combine(folder, "ElvaTra-S1.config"), urls, (fraction, speed) =>
                {
                    if (fraction < 0) failed.Set();
                });

                Assert.True(download.Start());
                Assert.True(failed.WaitOne(TimeSpan.FromSeconds(30)));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ListingFromAServerThatIsNotThereIsEmpty()
        {
            // No StubServer is running here, so the listing cannot connect and must come back
            // empty.
            Assert.Empty(new OssDownload().GetObjectUrls(Bucket, "Software/ElvaTra-S1/"));
        }
    }
}
