/*
 * Checks the machine for what the program needs: one key under ClassesRoot, one key under
 * LocalMachine, and at least one audio playback device and one recording device. Each failed check
 * turns its button red with the text "Repair" and adds a name to repairItem, and a summary line
 * reports the count. Runs start on a worker thread that waits two seconds. The checks themselves
 * then execute on the UI thread through DelegateUpdate. The testRun counter lets Test and Cancel
 * clicks invalidate runs that are still pending. Repair_Click either starts a download through the
 * shell or opens the audio device settings through AudioDeviceHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using ZenleLia.Helper;
using System.Diagnostics;
using System.Threading;

namespace ZenleLia.Pages
{
    /// <summary>
    /// BackgroundCheck.xaml 的交互逻辑
    /// </summary>
    public partial class BackgroundCheck : Page
    {
        public BackgroundCheck()
        {
            InitializeComponent();

            // The first check starts on its own as soon as the page is built, with no click
            // needed.
            new Thread(UpdateUI).Start();
        }
        /// <summary>
        /// Holds the names of the checks that failed in the last run that completed. It is cleared
        /// at the start of each run.
        /// </summary>
        public List<string> repairItem = new List<string>();
        private int testRun;//每次点击 Test 或 Cancel 加一，之前的检测不再更新界面
        public void UpdateUI()
        {
            // The counter is captured before the wait. A click during the two seconds bumps
            // testRun, so this run sees the mismatch and skips its update.
            int run = testRun;
            Thread.Sleep(2000);
            // The registry and device queries run inside this delegate, so they execute on the UI
            // thread and not on the worker.
            DelegateUpdate(() =>
            {
                // testRun only changes in test_click, which also runs on the UI thread, so this
                // comparison cannot interleave with a click.
                if (run != testRun) return;
                repairItem.Clear();
                // Only whether the key exists matters. The key is closed at once, and the
                // null-conditional call covers a missing key.
                RegistryKey objSubKey = Registry.ClassesRoot.OpenSubKey("ShockwaveFlash.ShockwaveFlash");
                objSubKey?.Close();
                if (objSubKey != null)
                {
                    // Empty content marks a passed check. Repair_Click relies on this to ignore
                    // the button.
                    btn_Flash.Content = "";
                    btn_Flash.Style = (Style)FindResource("NormalButton");
                }
                else
                {
                    repairItem.Add("Flash");
                    btn_Flash.Content = "Repair";
                    btn_Flash.Style = (Style)FindResource("RedButtionStyle");
                }
                RegistryKey vc64 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\VC\Servicing");
                vc64?.Close();
                if (vc64 != null)
                {
                    btn_VC.Content = "";
                    btn_VC.Style = (Style)FindResource("NormalButton");
                }
                else
                {
                    repairItem.Add("VC");
                    btn_VC.Content = "Repair";
                    btn_VC.Style = (Style)FindResource("RedButtionStyle");
                }
                int broad = AudioDeviceHelper.GetAudioPlayDeviceCount();
                int record = AudioDeviceHelper.GetAudioRecordDeviceCount();
                if (broad > 0)
                {
                    btn_Broad.Content = "";
                    btn_Broad.Style = (Style)FindResource("NormalButton");
                }
                else
                {
                    repairItem.Add("AudioPlay");
                    btn_Broad.Content = "Repair";
                    btn_Broad.Style = (Style)FindResource("RedButtionStyle");
                }
                if (record > 0)
                {
                    btn_Record.Content = "";
                    btn_Record.Style = (Style)FindResource("NormalButton");
                }
                else
                {
                    repairItem.Add("AudioRecord");
                    btn_Record.Content = "Repair";
                    btn_Record.Style = (Style)FindResource("RedButtionStyle");
                }

                // Both branches write the same text and differ only in color. For example, two
                // failures give red text ending in "2 items needs repairing."
                if (repairItem.Count < 1)
                {
                    text_info.Foreground = new SolidColorBrush(Colors.Black);
                    text_info.Text = "Background Check Complete! " + repairItem.Count + " items needs repairing.";
                }
                else
                {
                    text_info.Foreground = new SolidColorBrush(Colors.Red);
                    text_info.Text = "Background Check Complete! " + repairItem.Count + " items needs repairing.";
                }
                // Whatever the results, the Test button and the hidden progress bar are restored
                // for the next run.
                btn_Test.Content = "Test";
                btn_Test.Style = (Style)FindResource("GreenButtionStyle");
                TaskBar.Visibility = Visibility.Hidden;
            });
        }
        private void test_click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // The counter goes up on both Test and Cancel. Cancel does not stop the sleeping
            // thread; its later callback just returns without touching the UI.
            testRun++;
            // The button's current label decides whether this click starts a run or cancels one.
            if (button.Content.ToString() == "Test")
            {
                
                text_info.Foreground = new SolidColorBrush(Colors.Black);
                text_info.Text = "Testing...";
                btn_Test.Content = "Cancel";
                btn_Test.Style = (Style)FindResource("RedButtionStyle");
                TaskBar.Visibility = Visibility.Visible;

                new Thread(UpdateUI).Start();
            }
            else
            {
                btn_Test.Content = "Test";
                btn_Test.Style = (Style)FindResource("GreenButtionStyle");
                TaskBar.Visibility = Visibility.Hidden;
            }

        }
        /// <summary>
        /// Invoke blocks the worker until the action finishes. Any exception from the action or
        /// from dispatching is discarded, leaving the UI as the action left it.
        /// </summary>
        private void DelegateUpdate(Action mi)
        {
            try
            {
                Dispatcher.Invoke(mi);
            }
            catch
            {
            }
        }

        private void Repair_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // A button with empty content passed its check, so clicking it does nothing.
            if (button.Content.ToString() == "")
            {
            }
            else
            {
                // The action is chosen by the button's XAML name. Names not listed fall to default
                // and do nothing.
                switch (button.Name)
                {
                    case "btn_Flash":
                        // The download address is handed to the shell, which opens it with the
                        // system's default handler.
                        Process.Start(new ProcessStartInfo("https://www.flash.cn/cdm/latest/flashplayerax_install_cn.exe"));
                        break;
                    case "btn_VC":
                        Process.Start(new ProcessStartInfo("https://downloads.vendor.example/Driver/vc2015_redist.x86.exe"));
                        break;
                    case "btn_Record":
                        AudioDeviceHelper.ShowAudioRecordDevice();
                        break;
                    case "btn_Broad":
                        AudioDeviceHelper.ShowAudioPlayDevice();
                        break;
                    default:
                        break;
                }
               
            }

        }
    }
}
