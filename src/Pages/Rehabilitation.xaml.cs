/*
 * Builds the product list. When the version request returns data, it refreshes the cached server
 * versions, then creates one btn_ProductsItem per stored product with its server and local
 * versions. Each item's add and remove events change the shared wait and active lists under
 * ProgramConstant._DownLock. StartWaitItems then moves waiting entries into the active list,
 * starting each one, until three are active or none are waiting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using ZenleLia.Helper;
using ZenleLia.Model;
using ZenleLia.UserControls;

namespace ZenleLia.Pages
{
    /// <summary>
    /// Rehabilitation.xaml 的交互逻辑：康复训练产品列表
    /// </summary>
    public partial class Rehabilitation : Page
    {
        public Rehabilitation()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            string json = WebHelper.Get("http://api.example/rehabilitation/version");
            // A null reply keeps the previously saved server versions in use.
            if (json != null)
            {
                RecordHelper.SaveRehabilitationServerVersion(JsonConvert.DeserializeObject<List<RehabilitationVersion>>(json));
            }
            var serverVersions = RecordHelper.GetRehabilitationServerVersion();
            var localVersions = RecordHelper.GetRehabilitationLocalVersion();

            // Loaded can fire again, for example after navigating back, so clearing first prevents
            // duplicate items.
            wp_Products.Children.Clear();
            foreach (var rehab in RecordHelper.GetRehabilitationItems())
            {
                // When no version matches the product ID, FirstOrDefault passes null.
                btn_ProductsItem item = new btn_ProductsItem(rehab,
                    serverVersions.FirstOrDefault(m => m.ID == rehab.ID),
                    localVersions.FirstOrDefault(m => m.ID == rehab.ID));
                item.AddToDownloadList += Item_AddToDownloadList;
                item.RemoveFromDownloadList += Item_RemoveFromDownloadList;
                wp_Products.Children.Add(item);
            }
        }

        private void Item_AddToDownloadList(object sender, RehabItemType itemtype)
        {
            lock (ProgramConstant._DownLock)
            {
                ProgramConstant.waitItems.Add(new RehabDownloadStuct()
                {
                    RehabItem = sender as btn_ProductsItem,
                    RehabItemType = itemtype
                });
                StartWaitItems();
            }
        }

        private void Item_RemoveFromDownloadList(object sender, RehabItemType itemtype)
        {
            lock (ProgramConstant._DownLock)
            {
                ProgramConstant.waitItems.RemoveAll(m => m.RehabItem == (sender as btn_ProductsItem) && m.RehabItemType == itemtype);
                // Removing an active entry frees a slot, so the following StartWaitItems call can
                // start the next waiting entry.
                ProgramConstant.downloadItems.RemoveAll(m => m.RehabItem == (sender as btn_ProductsItem) && m.RehabItemType == itemtype);
                StartWaitItems();
            }
        }

        /// <summary>
        /// 同时最多下载三项
        /// </summary>
        private static void StartWaitItems()
        {
            // Example: with two active and two waiting, one entry starts, leaving three active and
            // one waiting.
            while (ProgramConstant.downloadItems.Count < 3 && ProgramConstant.waitItems.Count > 0)
            {
                // The head of the wait list is started before it is moved to the active list.
                ProgramConstant.waitItems[0].RehabItem.StartToDownload(ProgramConstant.waitItems[0].RehabItemType);
                ProgramConstant.downloadItems.Add(ProgramConstant.waitItems[0]);
                ProgramConstant.waitItems.RemoveAt(0);
            }
        }
    }
}
