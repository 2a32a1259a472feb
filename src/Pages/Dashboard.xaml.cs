using System.Windows;
using System.Windows.Controls;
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
            userName.Text = "Welcome, " + ProgramConstant.CurAccount.LoginName +"!";
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/account/register");
        }
    }
}
