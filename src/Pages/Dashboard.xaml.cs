/*
 * Landing page shown after sign-in. It greets the current account by login name and handles its
 * links: one opens an external registration page, one navigates to a page named by the link's Tag,
 * one shows the About dialog, and one exits through PageHelper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZenleLia.Helper;
using ZenleLia.Model;

namespace ZenleLia.Pages
{
    /// <summary>
    /// Dashboard.xaml 的交互逻辑
    /// </summary>
    public partial class Dashboard : Page
    {
        public Dashboard()
        {
            InitializeComponent();
            // ProgramConstant.CurAccount must already be set when this page is built, or reading
            // LoginName throws.
            userName.Text = "Welcome, " + ProgramConstant.CurAccount.LoginName +"!";
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/account/register");
        }

        /// <summary>
        /// 打开链接 Tag 所指的页面
        /// </summary>
        private void Open_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Hyperlink, or the cast throws. A Tag of "ICFResult" becomes the
            // relative URI "/Pages/ICFResult.xaml".
            NavigationService.Navigate(new Uri("/Pages/" + ((Hyperlink)sender).Tag + ".xaml", UriKind.Relative));
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks this page until the About window closes.
            new About().ShowDialog();
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            PageHelper.ExitAppliction();
        }
    }
}
