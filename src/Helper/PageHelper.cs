/*
 * Provides page-level window actions for a WPF navigation app: minimizing the hosting window,
 * confirming before shutdown, and returning to the previous page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Resources;
using System.Windows.Threading;
using ZenleLia.Enums;
using ZenleLia.Model;

namespace ZenleLia.Helper
{
    /// <summary>
    /// 页面Helper
    /// </summary>
    public static class PageHelper
    {

        #region Win Options
        /// <summary>
        /// 最小化程序
        /// </summary>
        /// <param name="page">页面程序</param>
        public static void MinWin(Page page)
        {
            if (page is null)
                return;
            // Only minimizes when the page sits directly in a NavigationWindow; a page inside a
            // Frame or any other host is left alone.
            if (page.Parent is NavigationWindow)
            {
                NavigationWindow window = page.Parent as NavigationWindow;
                if (window != null)
                {
                    window.WindowState = WindowState.Minimized;
                }
            }
        }
        /// <summary>
        /// 退出应用程序
        /// </summary>
        public static void ExitAppliction()
        {
            MessageBoxResult mr = MessageBox.Show("Are You Sure Want To Quit The System?", "Reminder", MessageBoxButton.OKCancel);

            // Cancel, or closing the box, leaves the app running.
            if (MessageBoxResult.OK == mr)
            {
                Application.Current.Shutdown();
            }
        }
        #endregion
        /// <summary>
        /// 回退上一个页面
        /// </summary>
        /// <param name="page">页面程序</param>
        /// <param name="pageName">页面名称</param>
        public static void BackFormerPage(Page page, string pageName)
        {
            if (page.NavigationService.CanGoBack)
            {
                page.NavigationService.GoBack();
            }
            else
            {
                string uri = @"pack://application:,,,/Pages/" + pageName + ".xaml";
                page.NavigationService.Navigate(new Uri(uri));
            }
        }
    }
}
