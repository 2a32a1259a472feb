/*
 * Main navigation window; each JumpToResult raise from ICFSheet navigates to a new ICFResult page.
 */
using System.Windows.Navigation;
using ZenleLia.Pages;

namespace ZenleLia
{
    /// <summary>
    /// 主窗口，页面在其中导航
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            ICFSheet.JumpToResult += () => Navigate(new ICFResult());
        }
    }
}
