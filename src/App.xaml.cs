/*
 * At startup it runs ProcessHelper.KillSameProcess, loads the saved setting into
 * ProgramConstant.CurSetting and creates the rehabilitation download folder. Unhandled dispatcher
 * exceptions are logged locally, uploaded and marked handled.
 */
using System.IO;
using System.Windows;
using System.Windows.Threading;
using ZenleLia.Helper;
using ZenleLia.Model;

namespace ZenleLia
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ProcessHelper.KillSameProcess();
            ProgramConstant.CurSetting = RecordHelper.GetSetting();
            // This must follow the setting load, because the path comes from DownloadFilePath.
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(ProgramConstant.CurSetting.RehabilitationDownloadPath);
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogHelper.Write(e.Exception.ToString());
            LogHelper.ExceptionUpload2Server(e.Exception.ToString());
            // Marking the exception handled keeps the application running instead of letting it
            // shut down.
            e.Handled = true;
        }
    }
}
