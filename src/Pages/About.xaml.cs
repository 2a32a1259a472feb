/*
 * Shows a small window with an OK button that closes it and that the user can drag by clicking
 * anywhere on it. The default constructor fills the text with the running assembly's version. The
 * other constructor shows a caller-supplied title, heading and message, and the rest of this code
 * uses it for error and reminder prompts.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace ZenleLia.Pages
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            string v = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            InfoText.Text = " Dr. Speech Online " + v + "\r\n MiroTo Inc. All Rights Reserved.";
            OkButton.Click += new RoutedEventHandler(OkButton_Click);
        }

        public About(string _MessageTitle, string _InfoTitle, string _InfoText)
        {
            InitializeComponent();
            MessageTitle.Text = _MessageTitle;
            InfoTitle.Content = _InfoTitle;
            InfoText.Text = _InfoText;
            OkButton.Click += new RoutedEventHandler(OkButton_Click);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left mouse button is not down, so the exception is
                // ignored.
                this.DragMove();
            }
            catch (Exception)
            {

            }
        }
    }
}
