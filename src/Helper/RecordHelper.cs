/*
 * Keeps the application's local data under a folder in the user's Documents directory and reads
 * and writes it as JSON text files: remembered login accounts, settings, rehabilitation item lists
 * with their local and server version records, and downloaded avatar and thumbnail images. The
 * static constructor runs before any member is used, setting every path and creating the folders,
 * so later methods can open files without checking directories. Readers return an empty list or a
 * default object when a file is missing, blank or unparsable, and writers replace the whole file
 * rather than appending.
 */
using ZenleLia.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;

namespace ZenleLia.Helper
{
    public static class RecordHelper
    {
        /// <summary>
        /// Unlike the other paths, this one is built from the process's current working directory
        /// rather than the Documents folder, so it points elsewhere if the working directory
        /// changes.
        /// </summary>
        public static string VersionFileName = Environment.CurrentDirectory + "\\serversion.tig";//服务器端版本文件名


        public static readonly string MyDocumentPath; //默认下载路径
        public static readonly string DirectoryPath; //在我的文档下创建文件夹
        public static readonly string AvatarPath; //设置头像目录
        public static readonly string UserFilePath; //用户账户的目录文件存放地址
        public static readonly string SettingFilePath; //设置信息存放路径



        public static  string AssessmentDirectoryPath;//评估配套目录
        public static  string AssessmentThumbnailDirectoryPath; //评估配套缩略图目录
        public static readonly string AssessmentItemsPath; //评估配套清单
        public static readonly string AssessmentLocalVersionPath; //评估配套本地版本文件目录
        public static readonly string AssessmentServerVersionPath; //评估配套服务器端版本文件目录

 
        public static readonly string CourseDirectoryPath; //远程课程目录
        public static readonly string CourseThumbnailDirectoryPath;  //远程课程缩略图目录
        public static readonly string CourseClassPath;//远程课程分类目录
        public static readonly string CourseItemsPath; //远程课程清单
        public static readonly string CourseLocalVersionPath; //远程课程本地版本文件目录
        public static readonly string CourseServerVersionPath; //远程课程服务器端版本文件目录

     
        public static readonly string RehabilitationDirectoryPath; //康复训练目录
        public static readonly string RehabilitationThumbnailDirectoryPath; //康复缩略图目录
        public static readonly string RehabilitationItemsPath; //康复配套清单
        public static readonly string RehabilitationLocalVersionPath; //康复配套本地版本文件目录
        public static readonly string RehabilitationServerVersionPath; //康复配套服务器端版本文件目录


        public static readonly string WordModelDirectoryPath; //音素训练数据保存路径


        /// <summary>
        /// Chosen once in the static constructor from the drives present at start-up; GetSetting
        /// copies it into a new Setting only when no saved setting can be read.
        /// </summary>
        public static readonly string DefaultDownloadDir; //默认下载保存路径，静止状态下由于移动文件夹导致路径丢失，需要手动设置

        /// <summary>
        /// Guards the read-modify-write in SaveRehabilitationLocalVersion; no other method takes
        /// it.
        /// </summary>
        private static object _RehabLock;

        static RecordHelper()
        {
            #region 初始化变量
            // Personal maps to the user's Documents folder; each later path is combined from one
            // set just above it, so these assignments must stay in this order.
            MyDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            DirectoryPath = Path.Combine(MyDocumentPath, "ZenleLia");
            AvatarPath = Path.Combine(DirectoryPath, "Avatar");
            UserFilePath = Path.Combine(DirectoryPath, "AllUser.tig");
            SettingFilePath = Path.Combine(DirectoryPath, "Setting.tig");

            AssessmentDirectoryPath = Path.Combine(DirectoryPath, "Assessment");
            AssessmentThumbnailDirectoryPath = Path.Combine(AssessmentDirectoryPath, "Thumbnail");
            AssessmentItemsPath = Path.Combine(AssessmentDirectoryPath, "items.tig");
            AssessmentLocalVersionPath = Path.Combine(AssessmentDirectoryPath, "localversion.tig");
            AssessmentServerVersionPath = Path.Combine(AssessmentDirectoryPath, "serverversion.tig");

            CourseDirectoryPath = Path.Combine(DirectoryPath, "Course");
            CourseThumbnailDirectoryPath = Path.Combine(CourseDirectoryPath, "Thumbnail");
            CourseClassPath = Path.Combine(CourseDirectoryPath, "class.tig");
            CourseItemsPath = Path.Combine(CourseDirectoryPath, "items.tig");
            CourseLocalVersionPath = Path.Combine(CourseDirectoryPath, "localversion.tig");
            CourseServerVersionPath = Path.Combine(CourseDirectoryPath, "serverversion.tig");

            RehabilitationDirectoryPath = Path.Combine(DirectoryPath, "Rehabilitation");
            RehabilitationThumbnailDirectoryPath = Path.Combine(RehabilitationDirectoryPath, "Thumbnail");
            RehabilitationItemsPath = Path.Combine(RehabilitationDirectoryPath, "items.tig");
            RehabilitationLocalVersionPath = Path.Combine(RehabilitationDirectoryPath, "localversion.tig");
            RehabilitationServerVersionPath = Path.Combine(RehabilitationDirectoryPath, "serverversion.tig");

            WordModelDirectoryPath = Path.Combine(DirectoryPath, "WordModel");

            _RehabLock = new object();


            #endregion

            #region 创建目录
            // Each folder is made before its Thumbnail child, and the Exists checks let repeated
            // start-ups leave existing folders and their files in place.
            if (!Directory.Exists(DirectoryPath)) { Directory.CreateDirectory(DirectoryPath); }

            if (!Directory.Exists(AssessmentDirectoryPath)) { Directory.CreateDirectory(AssessmentDirectoryPath); }
            if (!Directory.Exists(AssessmentThumbnailDirectoryPath)) { Directory.CreateDirectory(AssessmentThumbnailDirectoryPath); }

            if (!Directory.Exists(CourseDirectoryPath)) { Directory.CreateDirectory(CourseDirectoryPath); }
            if (!Directory.Exists(CourseThumbnailDirectoryPath)) { Directory.CreateDirectory(CourseThumbnailDirectoryPath); }

            if (!Directory.Exists(RehabilitationDirectoryPath)) { Directory.CreateDirectory(RehabilitationDirectoryPath); }
            if (!Directory.Exists(RehabilitationThumbnailDirectoryPath)) { Directory.CreateDirectory(RehabilitationThumbnailDirectoryPath); }

            if (!Directory.Exists(AvatarPath)) { Directory.CreateDirectory(AvatarPath); }
            
            if (!Directory.Exists(WordModelDirectoryPath)) { Directory.CreateDirectory(WordModelDirectoryPath); }
            #endregion

            // GetDefaultDownloadFilePath returns a drive root such as "D:\", so the download
            // folder lands at the top of that drive; with no suitable drive, downloads fall back
            // to the Documents data folder.
            string drive = GetDefaultDownloadFilePath();
            if (drive != null) { DefaultDownloadDir = Path.Combine(drive, "ElvaTra Online"); }
            else { DefaultDownloadDir = DirectoryPath; }
        }

        /// <summary>
        /// 获取本地记住的账户
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<LoginAccount> GetAllLocalAccounts()
        {
            // A missing, blank, unparsable or JSON-null file all yield an empty collection, so
            // callers never receive null.
            if (!File.Exists(UserFilePath)) return new ObservableCollection<LoginAccount>();
            using (StreamReader sr = new StreamReader(UserFilePath))
            {
                try
                {
                    string jsonText = sr.ReadToEnd();
                    if (string.IsNullOrWhiteSpace(jsonText))
                    {
                        return new ObservableCollection<LoginAccount>();
                    }
                    ObservableCollection<LoginAccount> account = JsonConvert.DeserializeObject<ObservableCollection<LoginAccount>>(jsonText);
                    return account ?? new ObservableCollection<LoginAccount>();
                }
                catch
                {

                }
                return new ObservableCollection<LoginAccount>();
            }
        }

        /// <summary>
        /// 删除本地账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static bool DelAccount(LoginAccount account)
        {
            // Reads the whole list, removes the entry and rewrites the file; Contains and Remove
            // use LoginAccount's own equality, and when nothing matches, the file is left
            // untouched and true is still returned.
            var allAccounts = GetAllLocalAccounts();
            if (!allAccounts.Contains(account)) return true;
            allAccounts.Remove(account);
            if (!File.Exists(UserFilePath)) { File.Create(UserFilePath).Dispose(); }
            using (StreamWriter sw = new StreamWriter(UserFilePath))
            {
                var jsonText = JsonConvert.SerializeObject(allAccounts);
                sw.Write(jsonText);
            }
            return true;
        }

        /// <summary>
        /// 保存帐户信息
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static bool SaveAccount(LoginAccount account)
        {
            // Removing any equal entry and inserting at index 0 keeps the list free of duplicates
            // and ordered most recently saved first; for stored [A, B], saving B writes [B, A].
            var allAccounts = GetAllLocalAccounts();
            if (allAccounts.Contains(account)) { allAccounts.Remove(account); }
            allAccounts.Insert(0, account);
            if (!File.Exists(UserFilePath)) { File.Create(UserFilePath).Dispose(); }
            using (StreamWriter sw = new StreamWriter(UserFilePath))
            {
                var jsonText = JsonConvert.SerializeObject(allAccounts);
                sw.Write(jsonText);
            }
            return true;
        }

        /// <summary>
        /// 保存服务器端头像
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static string SaveAvatar(DtoOutAccount account, LoginAccount localAccount)
        {
            // The local file is named after the login name plus the remote file's extension, so a
            // later avatar with the same extension replaces the earlier one; login x with a .png
            // avatar becomes Avatar\x.png.
            string ext = Path.GetExtension(account.AvatarPath);
            string avatarPath = Path.Combine(AvatarPath, account.LoginName + ext);


            // Addresses starting with either of these two prefixes go through DownloadHelper;
            // anything else is fetched with WebRequest and decoded as an image.
            if (account.AvatarPath.StartsWith(@"http://download.example/") ||
                account.AvatarPath.StartsWith(@"http://avatars.example/"))
            {
                try { DownloadHelper.DownloadFromAliYunOss(account.AvatarPath, avatarPath); }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                    // An empty string, never null, signals failure to the caller on both branches.
                    return string.Empty;
                }
                return avatarPath;
            }

            try
            {
                // A response that is not a decodable image throws inside Image.FromStream and ends
                // in the catch below, giving an empty result.
                using (var response = WebRequest.Create(account.AvatarPath).GetResponse())
                using (var img = Image.FromStream(response.GetResponseStream()))
                {
                    img.Save(avatarPath);
                    return avatarPath;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// 存储系统设置
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public static bool SaveSetting(Setting setting)
        {
            // Replaces the whole settings file with the serialized object; any I/O error
            // propagates to the caller, and otherwise the method returns true.
            if (!File.Exists(SettingFilePath)) { File.Create(SettingFilePath).Dispose(); }
            using (StreamWriter sw = new StreamWriter(SettingFilePath))
            {
                var jsonText = JsonConvert.SerializeObject(setting);
                sw.Write(jsonText);
            }
            return true;
        }

        /// <summary>
        /// 获取系统设置，初次使用默认下载路径
        /// </summary>
        /// <returns></returns>
        public static Setting GetSetting()
        {
            //文件是否存在
            bool res = File.Exists(SettingFilePath);
            // When the file exists but is blank or unparsable, the default below is returned
            // without being written back, so the unreadable file stays in place.
            if (res)
            {
                using (StreamReader sr = new StreamReader(SettingFilePath))
                {
                    try
                    {
                        string jsonText = sr.ReadToEnd();
                        if (!string.IsNullOrWhiteSpace(jsonText))
                        {
                            Setting settings = JsonConvert.DeserializeObject<Setting>(jsonText);
                            if (settings != null) return settings;
                        }
                    }
                    catch
                    {

                    }
                }
            }
            //默认为非离线操作
            Setting setting = new Setting { OpMode = 0, DownloadFilePath = DefaultDownloadDir, };
            // res still holds the first Exists result, so the default is saved only when no
            // settings file existed at all.
            if (!res)
            {
                SaveSetting(setting);
            }
            return setting;
        }

        /// <summary>
        /// Walks the drives in the order DriveInfo returns them and takes the first that is ready,
        /// fixed, not drive C and has more than 20 GiB free; removable, network and unready drives
        /// are skipped.
        /// </summary>
        private static string GetDefaultDownloadFilePath()
        {
            var dirs = DriveInfo.GetDrives();
            foreach (var dir in dirs)
            {
                if (dir.IsReady
                    && dir.DriveType == DriveType.Fixed
                    && !dir.Name.StartsWith("C")
                    && !dir.Name.StartsWith("c"))
                {
                    // The L suffix makes the last multiplication long: 20*1024*1024 = 20,971,520
                    // fits in int, and multiplying by 1024L gives 21,474,836,480 bytes without
                    // overflowing int.
                    long cap = 20 * 1024 * 1024 * 1024L;
                    if (dir.TotalFreeSpace > cap)
                    {
                        // Name is a root such as "D:\", which the static constructor combines with
                        // its folder name.
                        return dir.Name;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 判断剩余空间是否足够
        /// </summary>
        /// <returns></returns>
        public static bool HasEnoughCapacity()
        {
            // Takes only the first character of the configured download path as the drive letter,
            // so "E:\data" matches the drive named "E:\"; ProgramConstant.CurSetting must already
            // be loaded.
            string curDrive = ProgramConstant.CurSetting.DownloadFilePath[0].ToString();
            var curdir = DriveInfo.GetDrives()
                .Where(m => m.Name.StartsWith(curDrive))
                .FirstOrDefault();

            // If no drive name starts with that character, the answer is true; otherwise more than
            // 5 GiB (5,368,709,120 bytes) must be free.
            if (curdir == null || curdir.TotalFreeSpace > 5 * 1024L * 1024L * 1024L)
            {
                return true;
            }
            else return false;
        }

        #region  康复相关
        public static string GetRehabilitationThumbnail(DtoRehabilitation rehab)
        {
            // The cached file name is the item ID, an underscore and the remote file name, so
            // equal file names from different items don't collide; an existing file is reused
            // without any request.
            string filepath = Path.Combine(RehabilitationThumbnailDirectoryPath,
                rehab.ID + "_" + Path.GetFileName(rehab.Thumbnail));
            if (!File.Exists(filepath))
            {
                // Unlike the bulk thumbnail method, download or decode errors here are not caught
                // and reach the caller.
                using (WebResponse response = WebRequest.Create(rehab.Thumbnail).GetResponse())
                using (Image img = Image.FromStream(response.GetResponseStream()))
                {
                    img.Save(filepath);
                }
            }
            return filepath;
        }

        /// <summary>
        /// Replaces the items file with the given list; I/O errors propagate rather than yielding
        /// false.
        /// </summary>
        public static bool SaveRehabilitationItems(List<DtoRehabilitation> list)
        {
            if (!File.Exists(RehabilitationItemsPath)) { File.Create(RehabilitationItemsPath).Dispose(); }
            using (StreamWriter sw = new StreamWriter(RehabilitationItemsPath))
            {
                sw.Write(JsonConvert.SerializeObject(list));
                return true;
            }
        }

        public static void SaveRehabilitationThumbnails(List<DtoRehabilitation> rehabs, Action<int> UpdateProgress = null)
        {
            // Progress is reported as 1 per item whether the file already existed, was downloaded
            // or failed to download, so a caller summing the values reaches rehabs.Count once
            // every item is processed.
            rehabs.ForEach(m =>
            {
                // Uses the same ID-prefixed naming as GetRehabilitationThumbnail, so both methods
                // find the same cached file.
                string filepath = Path.Combine(RehabilitationThumbnailDirectoryPath,
                m.ID + "_" + Path.GetFileName(m.Thumbnail));
                if (!File.Exists(filepath))
                {
                    // Thumbnails under this prefix go through DownloadHelper outside the try
                    // block, report progress and return from the lambda early, skipping the
                    // WebClient path.
                    if (m.Thumbnail.StartsWith("http://download.example"))//先采用阿里云文件的格式
                    {
                        DownloadHelper.DownloadFromAliYunOss(m.Thumbnail, filepath);
                        UpdateProgress?.Invoke(1);
                        return;
                    }

                    // A failed plain download is logged, and the loop moves on to the next item.
                    try
                    {
                        WebClient webClient = new WebClient();
                        webClient.DownloadFile(new Uri(m.Thumbnail), filepath);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Write("Function:SaveRehabilitationThumbnails;Exception:"+ex.ToString());
                    }
                }
                UpdateProgress?.Invoke(1);
            });
        }

        public static bool SaveRehabilitationLocalVersion(RehabilitationVersion v)
        {
            // Reading, replacing and rewriting all happen under one lock, so two concurrent
            // callers cannot both read the old list and lose one update.
            lock (_RehabLock)
            {
                if (!File.Exists(RehabilitationLocalVersionPath)) { File.Create(RehabilitationLocalVersionPath).Dispose(); }
                var versionList = GetRehabilitationLocalVersion();
                // At most one record per ID is kept: any record with v.ID is dropped and v is
                // appended, so [1, 2] saved with a new record 1 becomes [2, 1].
                versionList.RemoveAll(m => m.ID == v.ID);
                versionList.Add(v);
                using (StreamWriter sw = new StreamWriter(RehabilitationLocalVersionPath))
                {
                    sw.Write(JsonConvert.SerializeObject(versionList));
                    return true;
                }
            }
        }

        /// <summary>
        /// Replaces the stored server version list wholesale, with no per-ID merge like the local
        /// version file gets.
        /// </summary>
        public static bool SaveRehabilitationServerVersion(List<RehabilitationVersion> list)
        {
            if (!File.Exists(RehabilitationServerVersionPath)) { File.Create(RehabilitationServerVersionPath).Dispose(); }
            using (StreamWriter sw = new StreamWriter(RehabilitationServerVersionPath))
            {
                sw.Write(JsonConvert.SerializeObject(list));
                return true;
            }
        }

        /// <summary>
        /// Builds a fixed catalog in code instead of reading the items file, and overwrites that
        /// file with it on every call.
        /// </summary>
        public static List<DtoRehabilitation> GetRehabilitationItems()
        {
            List<DtoRehabilitation> items = new List<DtoRehabilitation>();
// Thumbnails point at images embedded in the application assembly through a WPF pack URI, named
// after each item's Name plus ".png".
string productFolderPath = "pack://application:,,,/ZenleLia;component/Resources/Images/ProductsIcon/";

            List<string> NameList = new List<string>
           {
               "Real Speech",
                "Vocal Assessment",
                "Pitch Master",
                "Speech Therapy",
                "AAC",
                "My Words",

           };

            List<int> IDList = new List<int>
            {
                1,
                50,
                3,
                2,
                5,
                61,
            };

            List<string> EName = new List<string>
           {
                  "ElvaTra-S1",
                "DrVoice-V1",
                "ElvaTra-S7",
                "ElvaTra-S2",
                "DrLanguage-L3",
                "ElvaTra-S45",


             };

            List<string> Intro = new List<string>
           {
               "Guides Speech Disorders Measures respiration, phonation and resonance.",
                "Guides Voice Disorders Measures hoarse, harsh and breathy voice.",
                "Guides Speech & Language Prosody Disorders Compares vowels and consonants using the accent method.",
                "Guides Rehabilitation Training for Speech Disorders Our cartoon games provide targeted solutions for breathing, voice and resonance impairments.",
                "Early-Language Stage: Non-verbal Communication Provides 384 core words for rehabilitation training.",
                "Interventions for Early Speech Disorders Provides comprehension and communication training for basic words, core nouns & verbs, numerals and adjectives.",
           };
            // The four lists run in parallel: index i supplies the ID, Name, EName and
            // Introduction of one item, so all four must keep the same length and order. For
            // example, index 1 pairs ID 50 with the second name and introduction, and a name added
            // to NameList alone would make the loop index past the end of the shorter lists.
            for (int i = 0; i < NameList.Count; i++)
            {
                DtoRehabilitation rehab = new DtoRehabilitation();
                rehab.ID = IDList[i];
                rehab.Name = NameList[i];
                rehab.EName = EName[i];

                rehab.Thumbnail = productFolderPath + rehab.Name + @".png";
                rehab.Introduction = Intro[i];
                items.Add(rehab);
            }
            // Deleting and recreating the file before writing means a successful call leaves it
            // holding exactly this catalog.
            if (File.Exists(RehabilitationItemsPath)) File.Delete(RehabilitationItemsPath);
            File.Create(RehabilitationItemsPath).Dispose();
            using (StreamWriter sw = new StreamWriter(RehabilitationItemsPath))
            {
                sw.Write(JsonConvert.SerializeObject(items));
            }
            return items;
        }

        /// <summary>
        /// A missing, blank, unparsable or JSON-null file all give an empty list, never null.
        /// </summary>
        public static List<RehabilitationVersion> GetRehabilitationServerVersion()
        {
            if (!File.Exists(RehabilitationServerVersionPath))
            {
                return new List<RehabilitationVersion>();
            }
            using (StreamReader sr = new StreamReader(RehabilitationServerVersionPath))
            {
                try
                {
                    string jsonText = sr.ReadToEnd();
                    if (string.IsNullOrWhiteSpace(jsonText))
                    {
                        return new List<RehabilitationVersion>();
                    }
                    List<RehabilitationVersion> items = JsonConvert.DeserializeObject<List<RehabilitationVersion>>(jsonText);
                    return items ?? new List<RehabilitationVersion>();
                }
                catch
                {

                }
                return new List<RehabilitationVersion>();
            }
        }

        /// <summary>
        /// Takes no lock itself; SaveRehabilitationLocalVersion calls it while holding _RehabLock,
        /// and it handles missing, blank and unparsable files the same way as the server version
        /// reader.
        /// </summary>
        public static List<RehabilitationVersion> GetRehabilitationLocalVersion()
        {
            if (!File.Exists(RehabilitationLocalVersionPath))
            {
                return new List<RehabilitationVersion>();
            }
            using (StreamReader sr = new StreamReader(RehabilitationLocalVersionPath))
            {
                try
                {
                    string jsonText = sr.ReadToEnd();
                    if (string.IsNullOrWhiteSpace(jsonText))
                    {
                        return new List<RehabilitationVersion>();
                    }
                    List<RehabilitationVersion> items = JsonConvert.DeserializeObject<List<RehabilitationVersion>>(jsonText);
                    return items ?? new List<RehabilitationVersion>();
                }
                catch
                {

                }
                return new List<RehabilitationVersion>();
            }
        }
        #endregion
    }
}
