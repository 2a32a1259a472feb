/*
 * Page with no behavior of its own beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenleLia.Pages
{
    /// <summary>
    /// Community.xaml 的交互逻辑
    /// </summary>
    public partial class Community : Page
    {
        public Community()
        {
            InitializeComponent();
        }
    }
}
