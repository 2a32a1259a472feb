/*
 * Renders one rehabilitation item as a tile whose button label and action depend on comparing the
 * local and server versions and checking that the downloaded files are complete. Clicking a tile
 * that is not installed checks disk space and raises AddToDownloadList. The shared queue calls
 * StartToDownload, which re-enters the click handler. That handler fetches "url,size" entries for
 * the missing versions on a background delegate, then runs a RehabDownloadFile whose progress
 * callback drives an overlay with a bar and a Cancel button. When the download finishes, fails or
 * is cancelled, Cancel_Click swaps in a freshly built tile, so the state is recomputed from
 * scratch. A loaded tile launches the item's executable instead.
 */
using ZenleLia.Helper;
using ZenleLia.Model;
using ZenleLia.Pages;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZenleLia.UserControls
{
    /// <summary>
    /// btn_ProductsItem.xaml 的交互逻辑
    /// </summary>
    public partial class btn_ProductsItem : UserControl
    {
        /// <summary>
        /// Local record of the installed version; VersionNumber "0" or null means a full download
        /// is needed. TargetVersionNumber records the version a started download is aiming for.
        /// </summary>
        private RehabilitationVersion localVersionTraining;
        private RehabilitationVersion serverVersionTraining;//存储训练算法线上的版本号

        /// <summary>
        /// Bare file names (no folders) found anywhere under the item's download folder; filled by
        /// scanFile only when versions match.
        /// </summary>
        public List<string> fileList = null;//存储对应目录下的全部文件(包括文件夹)
        /// <summary>
        /// Lines read from the item's "&lt;EName&gt;.txt" list; every name must appear in fileList
        /// for the tile to count as Loaded.
        /// </summary>
        public List<string> _LoadedFileList=null;//存储已下载的文件
        public string _LoadedFileListPath ;//存储已下载文件列表的路径

        public DtoRehabilitation ItemTraining;
        public event AddToDownloadListHandler AddToDownloadList;
        public event RemoveFromDownloadListHandler RemoveFromDownloadList;

        /// <summary>
        /// Drives both the button label in InitMe and the branch taken in BtnStartTraining_Click
        /// and UpdateUI.
        /// </summary>
        private LoadState CurStateTraining;//按钮的当前状态，训练、
        /// <summary>
        /// Captured once at the end of construction; Cancel_Click restores it when a running
        /// download is stopped.
        /// </summary>
        private LoadState PreStateTraining;//按钮的前一状态

        /// <summary>
        /// Each entry is "url,size"; stays null until GetUpdateUrlsTraining finds at least one URL,
        /// and DCallbackTraining tests that null to detect failure.
        /// </summary>
        private List<string> _UpdateUrlsTraining;//存储下载更新链接

        private RehabDownloadFile _DownloadFileTraining = null;//下载类实例

        /// <summary>
        /// Set while the URL fetch and download start run, so repeated clicks are ignored by
        /// BtnStartTraining_Click.
        /// </summary>
        private bool _IsExecutingTraining = false;//是否正在执行

        public static string SpeedStr = "Download Speed:{0}";//下载速度

        /// <summary>
        /// Overlay pieces used by ShowDialog: a 150×160 layer filled with half-transparent black
        /// (alpha 128 of 255), holding status text, speed, the bar and Cancel.
        /// </summary>
        private Grid layer = new Grid()
        {
            Width = 150,
            Height = 160,
            Background = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0))
        };
        private StackPanel panel = new StackPanel()
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Orientation = Orientation.Vertical
        };
        /// <summary>
        /// Starts indeterminate; UpdateProgressTraining later sets Value as a 0–100 percentage.
        /// </summary>
        private ProgressBar bar = new ProgressBar()
        {
            Name = "pBarMaDownload",
            Width = 100,
            Height = 10,
            IsIndeterminate = true
        };

        private Label textInfo = new Label()
        {
            Content = "Downloading...",
            HorizontalContentAlignment = HorizontalAlignment.Center,
            Foreground = new SolidColorBrush(Colors.White)
        };

        private Label textSpeed = new Label()
        {
            FontSize = 8,
            Foreground = new SolidColorBrush(Colors.White),
            HorizontalContentAlignment = HorizontalAlignment.Center
        };
        private Button CancelButton = new Button()
        {
            Content = "Cancel",
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };
        public int testNum = 1;
        public btn_ProductsItem()
        {
            InitializeComponent();
        }

        public btn_ProductsItem(DtoRehabilitation _Item, RehabilitationVersion _serverVersion, RehabilitationVersion _localVersion)
        {
            InitializeComponent();
            ItemTraining = _Item;
            serverVersionTraining = _serverVersion;
            localVersionTraining = _localVersion;
            // For example, EName "A-Foo" gives "<download path>\A-Foo.txt" as the list of files
            // already downloaded.
            _LoadedFileListPath = ProgramConstant.CurSetting.RehabilitationDownloadPath + "\\" + ItemTraining.EName + ".txt";

            // The state is decided in this order: no local record gives Unload; a version mismatch
            // gives ToBeUpdated; matching versions give Loaded only if the folder exists and every
            // listed file name is present.
            if (localVersionTraining == null)//如果本地版本不存在则未下载
            {
                CurStateTraining = LoadState.Unload;
            }
            else
            {
                if (localVersionTraining.VersionNumber == serverVersionTraining.VersionNumber)//如果本地与线上版本相同，则已下载
                {
                    CurStateTraining = LoadState.Loaded;

                    //判断该算法目下资源文件是否完整
                    string downloadFolder = ProgramConstant.CurSetting.RehabilitationDownloadPath + "\\" + ItemTraining.EName + "\\";
                    if (!Directory.Exists(downloadFolder))
                    {
                        // A missing folder resets the local version to "0" and saves it, so the
                        // next download is a full one.
                        ResumeToUpdateState();
                    }
                    else
                    {
                        fileList = new List<string>();

                        DirectoryInfo folder = new DirectoryInfo(downloadFolder);
                        scanFile(folder);

                        _LoadedFileList = GetLoadedFileList();

                        // Matching uses the file name only, so a listed file counts as present if
                        // any subfolder holds a file with that name.
                        foreach (string file in _LoadedFileList)
                        {
                            string theFileName = Path.GetFileName(file);
                            if (!fileList.Contains(theFileName))
                            {
                                ResumeToUpdateState();
                                break;
                            }
                        }
                    }                   
                }
                else
                {
                    CurStateTraining = LoadState.ToBeUpdated;
                }
            }
            // Taken after the completeness checks, so a downgrade to ToBeUpdated is also the state
            // a cancel returns to.
            PreStateTraining = CurStateTraining;
            if (localVersionTraining == null && serverVersionTraining != null)
            {
                //初始化本地版本
                localVersionTraining = new RehabilitationVersion() { ID = serverVersionTraining.ID };
            }
            InitMe();
            RegisterEvent();
        }
        private void InitMe()
        {
            try
            {
                // A thumbnail that cannot be loaded is ignored and the tile shows no image.
                proImg.ImageSource = new BitmapImage(new Uri(ItemTraining.Thumbnail));
            }
            catch
            {
            }

            proName.Content = ItemTraining.Name;
            // Only the text before the first '#' is shown. Text over 90 characters gets the wider
            // 130 width, otherwise 110.
            string[] introductions = ItemTraining.Introduction.Split('#');
            if(introductions[0].Length>90)
            {
                proIntro.Width = 130;
            }
            else
            {
                proIntro.Width = 110;
            }
            proIntro.Text = introductions[0];
            // Loaded shows "Open", ToBeUpdated "Update", Paused "Continue", InDownloadQueue
            // "Waiting…", and any other state "Download".
            opButtonFirst.Content = CurStateTraining==LoadState.Loaded ? "Open" : CurStateTraining == LoadState.ToBeUpdated ? "Update" : CurStateTraining==LoadState.Paused ? "Continue" : CurStateTraining==LoadState.InDownloadQueue ? "Waiting…" : "Download";

            // The style follows the label: green for Open, red for Update, gray for everything
            // else.
            if (opButtonFirst.Content.ToString() == "Open")
            {
                opButtonFirst.Style = (Style)FindResource("GreenButtionStyle");
            }
            else if (opButtonFirst.Content.ToString() == "Update")
            {
                opButtonFirst.Style = (Style)FindResource("RedButtionStyle");
            }
            else
            {
                opButtonFirst.Style = (Style)FindResource("GrayButtionStyle");
            }
        }
        private void UpdateUI()
        {
            // Loading puts the overlay over the tile, and Loaded rebuilds the tile through
            // Cancel_Click. Queued states only relabel the button, and ReadyToDownload and Paused
            // change nothing here.
            switch (CurStateTraining)
            {
                case LoadState.Loading:
                    ShowDialog();
                    break;
                case LoadState.Loaded:
                    Cancel_Click(null, null);
                    break;
                case LoadState.Unload:
                case LoadState.ToBeUpdated:
                case LoadState.InDownloadQueue:
                    opButtonFirst.Content = "Waiting…";
                    break;
            }
        }

        /// <summary>
        /// Progress callback from RehabDownloadFile, with progress from 0 to 1 and speed in bytes
        /// per second. A negative progress means the download failed.
        /// </summary>
        private void UpdateProgressTraining(float progress, long speed)
        {
            if (progress < 0)//下载失败
            {
                DelegateUpdate(() =>
                {
                    // Rebuilding the tile stops the download, if it is still Loading, and leaves
                    // the queue before the failure prompt is shown.
                    Cancel_Click(null, null);
                    new About("Reminder", "Exception", "Download Failed. Please Try Again Later！").ShowDialog();
                });
                return;
            }
            DelegateUpdate(() =>
            {
                // For example, progress 0.375 gives bar.Value 37 and the text "...
                // Percentage:37%".
                bar.Value = (int)(100 * progress);
                textSpeed.Content = GetSpeedString(speed) + "   Percentage:" + bar.Value + "%";
            });

            // Exactly 1 marks completion. The queue entry is released first, then the local
            // version is raised to the server's and saved, and the UI update then rebuilds the
            // tile as Loaded.
            if (progress == 1)
            {
                CurStateTraining = LoadState.Loaded;
                RemoveFromDownloadList?.Invoke(this, RehabItemType.Tarining);

                localVersionTraining.VersionNumber = serverVersionTraining.VersionNumber;
                RecordHelper.SaveRehabilitationLocalVersion(localVersionTraining);
                DelegateUpdate(() =>
                {
                    UpdateUI();
                });
            }
        }

        /// <summary>
        /// Runs the action synchronously on this control's dispatcher, so background callbacks can
        /// touch UI elements; exceptions from it are dropped.
        /// </summary>
        private void DelegateUpdate(Action mi)
        {
            try
            {
                Dispatcher.Invoke(mi);
            }
            catch
            { }
        }

        private delegate void DGetUpdateUrlsHomework();


        private delegate void DGetUpdateUrlsTraining();
        /// <summary>
        /// Runs on a background thread through BeginInvoke. An exception here, such as a
        /// non-numeric version from int.Parse, is rethrown by EndInvoke in DCallbackTraining and
        /// shown there.
        /// </summary>
        private void GetUpdateUrlsTraining()
        {
            _IsExecutingTraining = true;
            int nowVersion = int.Parse((localVersionTraining == null || localVersionTraining.VersionNumber == null) ? "0" : localVersionTraining.VersionNumber);
            int serverV = int.Parse(serverVersionTraining.VersionNumber);

            List<string> tempUrls = new List<string>();
            List<string> serverUrls = new List<string>();
            string prefix = "";
            // A local version of 0, or one newer than the server's, forces a full install. The
            // downloaded-file list is deleted and the base software files under the software
            // prefix are fetched, and nowVersion is set to 0 so every update version follows.
            if (nowVersion == 0 || nowVersion > serverV)//如果未下载要下载这里的相关软件文件（exe,工具库dll。。。）
            {
                nowVersion = 0;
                File.Delete(_LoadedFileListPath);
                string tempStrSoftware = GetConfigerHelper.GettemStrSoftware();
                prefix = tempStrSoftware + ItemTraining.EName + "/";
                string BucketName = GetConfigerHelper.GetBucketName();
                serverUrls = ProgramConstant._OssDownload.GetObjectUrls(BucketName, prefix);
            }
            //获取版本更新URL
            string tempStrUpdate = GetConfigerHelper.GettemStrUpdate();
            prefix = tempStrUpdate + ItemTraining.EName;
            // Update folders are fetched for each version after the local one; for example, local
            // 3 and server 5 fetch ".../4/" and ".../5/". A null result for a version is skipped.
            for (int version = nowVersion + 1; version <= serverV; version++)
            {
                string BucketName = GetConfigerHelper.GetBucketName();
                List<string> versionUrls = ProgramConstant._OssDownload.
                               GetObjectUrls(BucketName, prefix + "/" + version + "/");
                if (versionUrls != null)
                {
                    serverUrls.AddRange(versionUrls);
                }
            }
            try
            {
                foreach (var url in serverUrls)
                {
                    // Each URL gets a size suffix: folder keys ending in "/" get 0, and files get
                    // a random 512–1023 multiplied by 1000 (Next excludes its upper bound).
                    if (url.EndsWith("/"))//如果是文件夹路径 0 字节
                    {
                        tempUrls.Add(url + ",0");
                    }
                    else
                    {
                        Random rd = new Random();
                        long RandomSize = rd.Next(512, 1024);
                        tempUrls.Add(url + "," + RandomSize * 1000);
                    }
                }
            }
            catch
            {

            }
            // With no URLs, _UpdateUrlsTraining keeps its previous value, and DCallbackTraining
            // treats null as failure.
            if (tempUrls.Count == 0)//如果没有获取到链接
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    new About("Reminder", "Net Error", "Sorry,Your Network Connection Is Not Smooth. Please Try Again Later！").ShowDialog();
                }));
            }
            else
                _UpdateUrlsTraining = tempUrls;

        }
        /// <summary>
        /// speed arrives in bytes per second and is divided by 1024. For example, 512000 gives "500
        /// KB/s", and 2097152 gives 2048 KB, shown as "2.00 MB/s".
        /// </summary>
        private string GetSpeedString(long speed)
        {
            speed = speed / 1024;
            if (speed < 1000)
            {
                return string.Format("{0} KB/s", speed);
            }
            else
            {
                return string.Format("{0} MB/s", (speed / 1024f).ToString("0.00"));
            }
        }

        /// <summary>
        /// Completion callback of the background URL fetch, run on a pool thread, hence the
        /// dispatcher calls for UI work.
        /// </summary>
        private void DCallbackTraining(IAsyncResult ar)
        {
            try
            {
                ((DGetUpdateUrlsTraining)ar.AsyncState).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    new About("Reminder", "Exception", ex.Message).ShowDialog();
                }));
            }
            // With no URLs the item leaves the download queue and the tile is rebuilt, so other
            // queued items can start.
            if (_UpdateUrlsTraining == null)
            {
                _IsExecutingTraining = false;
                RemoveFromDownloadList?.Invoke(this, RehabItemType.Tarining);
                DelegateUpdate(() => Cancel_Click(null, null));
                return;
            }

            // RehabDownloadFile receives a "<EName>.config" file beside the download folder,
            // together with the URL list and the progress callback.
            var configPath = Path.Combine(ProgramConstant.CurSetting.RehabilitationDownloadPath, ItemTraining.EName + ".config");
            _DownloadFileTraining = new RehabDownloadFile(ItemTraining.EName, configPath, _UpdateUrlsTraining, UpdateProgressTraining);
            // Loading is set before the overlay is shown, so UpdateUI takes the overlay branch,
            // and a later Cancel_Click knows to stop the download.
            CurStateTraining = LoadState.Loading;
            DelegateUpdate(() =>
            {
                UpdateUI();
            });
            // When Start reports failure the target version is not recorded.
            if (!_DownloadFileTraining.Start()) { _IsExecutingTraining = false; return; }
            // The target version is saved once the download has started; VersionNumber itself
            // changes only when progress reaches 1.
            localVersionTraining.TargetVersionNumber = serverVersionTraining.VersionNumber;
            RecordHelper.SaveRehabilitationLocalVersion(localVersionTraining);
            _IsExecutingTraining = false;
        }

        /// <summary>  
        /// 扫描输出文件以及目录里的所有文件  
        /// </summary>  
        /// <param name="info"></param>  
        private void scanFile(FileSystemInfo info) 
        {

            // Recurses into subdirectories and adds only file names to fileList; a FileInfo passed
            // in directly adds nothing.
            if (!info.Exists) return;
            DirectoryInfo dir = info as DirectoryInfo;

            if (dir == null) return;
            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i] as FileInfo;
                if (file != null)
                {
                    fileList.Add(file.Name);
                }
                else scanFile(files[i]);  //递归找文件夹下的文件  
            }
        }

        /// <summary>
        /// 获取已经下载的文件列表
        /// </summary>
        /// <returns>返回已下载的文件列表，用于检查之前下载的文件是否完整</returns>
        private List<string> GetLoadedFileList()
        {
            List<string> loadedFilelist = new List<string>();

            // A missing list file gives an empty list, so the completeness check in the
            // constructor passes as long as the folder exists.
            if (File.Exists(_LoadedFileListPath))
            {
                using (StreamReader sr = new StreamReader(_LoadedFileListPath))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        loadedFilelist.Add(line);
                    }
                }
            }
            return loadedFilelist;
        }

        /// <summary>
        /// Called by the queue pump for the first waiting item. ReadyToDownload makes the click
        /// handler take the URL-fetch branch.
        /// </summary>
        public void StartToDownload(RehabItemType type)
        {
            CurStateTraining = LoadState.ReadyToDownload;
            //不等待界面线程：调用方持有下载队列锁
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateUI();
                BtnStartTraining_Click(null, null);
            }));
        }

        private void RegisterEvent()
        {
            opButtonFirst.Click += BtnStartTraining_Click;
        }
        /// <summary>
        /// Wraps the tile's current content in a new Grid with the dark layer on top, so the tile
        /// stays visible under the progress overlay; Cancel_Click later replaces the whole content.
        /// </summary>
        private void ShowDialog()
        {

            Thickness thi = new Thickness();
            thi.Left = 0;
            thi.Top = 20;
            thi.Right = 0;
            thi.Bottom = 20;
            CancelButton.Style = (Style)FindResource("RedButtionStyle");
            CancelButton.Margin = thi;
            CancelButton.Click += Cancel_Click;


            // The "{0}" placeholder is filled in the shared static SpeedStr itself.
            SpeedStr = string.Format(SpeedStr, "0KB");
            textSpeed.Content = SpeedStr;

            panel.Children.Add(textInfo);
            panel.Children.Add(textSpeed);
            panel.Children.Add(bar);
            panel.Children.Add(CancelButton);
            layer.Children.Add(panel);
            UIElement pre = this.Content as UIElement;
            this.Content = null;
            Grid g = new Grid();
            g.Children.Add(pre);
            g.Children.Add(layer);
            this.Content = g;
        }
        /// <summary>
        /// When a download is running it is stopped, the item leaves the queue and the earlier
        /// state comes back. In every case the tile's content is then replaced by a new tile built
        /// from the same item and versions, which recomputes its state from disk and the local
        /// record.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {

            if (CurStateTraining == LoadState.Loading)
            {
                _DownloadFileTraining.Stop();
                RemoveFromDownloadList?.Invoke(this, RehabItemType.Tarining);
                CurStateTraining = PreStateTraining;
            }
            this.Content = null;
            btn_ProductsItem btn = new btn_ProductsItem(ItemTraining, serverVersionTraining, localVersionTraining);
            // Queue pump: the item is appended to waitItems, then waiting items are started in
            // order while fewer than 3 are downloading, all under _DownLock.
            btn.AddToDownloadList += (s, t) =>
            {
                lock (ProgramConstant._DownLock)
                {
                    var list = ProgramConstant.waitItems;
                    list.Add(new RehabDownloadStuct()
                    {
                        RehabItem = s as btn_ProductsItem,
                        RehabItemType = t
                    });
                    while (ProgramConstant.downloadItems.Count < 3 && ProgramConstant.waitItems.Count > 0)
                    {
                        ProgramConstant.waitItems[0].RehabItem.StartToDownload(ProgramConstant.waitItems[0].RehabItemType);
                        ProgramConstant.downloadItems.Add(ProgramConstant.waitItems[0]);
                        ProgramConstant.waitItems.RemoveAt(0);
                    }
                }
            };
            // Removing a finished or cancelled item frees a slot. For example, with 3 downloading
            // and 1 waiting, removing one leaves 2 and starts the waiting item.
            btn.RemoveFromDownloadList += (s, t) =>
            {
                lock (ProgramConstant._DownLock)
                {
                    ProgramConstant.waitItems.RemoveAll(m => m.RehabItem == (s as btn_ProductsItem) && m.RehabItemType == t);
                    ProgramConstant.downloadItems.RemoveAll(m => m.RehabItem == (s as btn_ProductsItem) && m.RehabItemType == t);
                    while (ProgramConstant.downloadItems.Count < 3 && ProgramConstant.waitItems.Count > 0)
                    {
                        ProgramConstant.waitItems[0].RehabItem.StartToDownload(ProgramConstant.waitItems[0].RehabItemType);
                        ProgramConstant.downloadItems.Add(ProgramConstant.waitItems[0]);
                        ProgramConstant.waitItems.RemoveAt(0);
                    }
                }
            };
            // The new tile becomes this control's content, and later clicks and events go to that
            // inner tile.
            this.Content = btn;

        }
        private void BtnStartTraining_Click(object sender, EventArgs e)
        {

            // Ignores clicks while a URL fetch and download start are in progress.
            if (_IsExecutingTraining) return;

            // These states only join the queue after the disk-space check. UpdateUI then shows
            // "Waiting…", and the actual start comes back through StartToDownload.
            if (CurStateTraining == LoadState.Unload || CurStateTraining == LoadState.InDownloadQueue || CurStateTraining == LoadState.ToBeUpdated || CurStateTraining == LoadState.Paused)
            {
                //判断下载文件的容量
                if (!RecordHelper.HasEnoughCapacity())
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new About("Reminder", "", "Insufficient Capacity Of Hard Disk！").ShowDialog();
                    }));

                    return;
                }
                AddToDownloadList?.Invoke(this, RehabItemType.Tarining);
                UpdateUI();
                return;
            }

            // The fetch runs through the delegate's BeginInvoke, and DCallbackTraining gets the
            // delegate back as AsyncState to call EndInvoke.
            if (CurStateTraining == LoadState.ReadyToDownload)
            {
                //开启异步
                DGetUpdateUrlsTraining dd = new DGetUpdateUrlsTraining(GetUpdateUrlsTraining);
                dd.BeginInvoke(new AsyncCallback(DCallbackTraining), dd);
                UpdateUI();
                return;
            }
            if (CurStateTraining == LoadState.Loaded)
            {
                Start();
            }
        }
        /// <summary>
        /// Returns true when the process was launched. When another rehab process is already
        /// running it shows a prompt and returns false.
        /// </summary>
        private bool Start()
        {
            string sExeFile = "";
            //判断单账号不能同时打开多个
            //检查是否存在已经运行的客户端进程
            if (ProcessHelper.HasRehabExeRunning())
            {

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    new About("Reminder", "Exception", "At The Same Times, Only One Device Can Be Opened. Please Close Other Devices And Try Again！").ShowDialog();
                }));

                return false;
            }
            try
            {
                string tt = DateTime.Now.ToString("yyyy,MM,dd,HH,mm,ss");
                // The current time, as comma-separated fields between fixed prefix and suffix
                // markers, is encrypted with InnerCryptHelper. The launch argument joins the
                // result, the token's StateMsg and the item ID with '-'.
                string tt1 = InnerCryptHelper.Encrypt("tyg," + tt + ",kfy", "YOUR_CRYPT_KEY");
                string strArg = string.Format("{0}-{1}-{2}", tt1, ProgramConstant.Token.StateMsg, ItemTraining.ID);
                string strFileName = ItemTraining.EName;//文件名
                // The executable name is the second '-'-separated part of EName. For example,
                // "A-Foo" runs "<download path>\A-Foo\Foo.exe", and an EName with no '-' throws
                // and falls into the catch.
                string exeName = strFileName.Split('-')[1];
                sExeFile = Path.Combine(ProgramConstant.CurSetting.RehabilitationDownloadPath, strFileName, exeName + ".exe");
                Process.Start(sExeFile, strArg);
                return true;
            }
            catch (Exception ex)
            {
                // If the executable exists, the launch failed for another reason and the exception
                // text is shown. Otherwise the item is reset to ToBeUpdated and the click handler
                // is re-entered, which then queues a full download.
                if (File.Exists(sExeFile))
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new About("Reminder", "Exception", "The application failed to start because the parallel configuration of the application is incorrect. See the application event log, or use the command-line sxstrace.exe tool" + ex.ToString()).ShowDialog();
                    }));
                }
                else
                {
                    ResumeToUpdateState();
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new About("Reminder", "Exception", "The Rehabilitation Software Does Not Exist. Click OK To Download It Again！").ShowDialog();
                    }));

                    BtnStartTraining_Click(null, null);
                }
                return false;
            }

        }
        /// <summary>
        /// 修改UI为更新状态
        /// </summary>
        private void ResumeToUpdateState()
        {
            // Relabels the button to a red "Update" and saves VersionNumber "0", so the next
            // download goes through the full-install branch of GetUpdateUrlsTraining.
            opButtonFirst.Content = "Update";
            opButtonFirst.Style = (Style)FindResource("RedButtionStyle");
            localVersionTraining.VersionNumber = "0";
            CurStateTraining = LoadState.ToBeUpdated;
            RecordHelper.SaveRehabilitationLocalVersion(localVersionTraining);
        }
    }
}
