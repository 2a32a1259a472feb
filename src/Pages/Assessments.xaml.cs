using System.Windows.Controls;

namespace ZenleLia.Pages
{
    /// <summary>
    /// Interaction logic for Assessments.xaml
    /// </summary>
    public partial class Assessments : Page
    {
        public Assessments()
        {
            // Only loads the XAML-defined content; no further setup is done.
            InitializeComponent();
        }
    }
}
