/*
 * Manages processes for this program and for a fixed set of training programs identified by
 * process name. It ends duplicate instances of itself, using a WMI owner lookup to limit this to
 * the same account. It also kills the listed programs and reports which of them run, always
 * checking the shared name array in its order.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Management;
using System.Windows;

namespace ZenleLia.Helper
{
    public static class ProcessHelper
    {
        #region 运行中的程序名称


        /// <summary>
        /// Training program names, checked in this order by KillProcess, HasRehabExeRunning and
        /// ProcessName.
        /// </summary>
        private static string[] NewProjectNames = {
                                                   "S1","S2","S41","S42","S43",
                                                   "S43Homework","S43Prescription","S45","S7",
                                                   "L3","L41","L42","L42Homework","L42Prescription","L43","L44",
                                                   "L45","M11","M11Homework","M11Prescription","M12","M12Homework",
                                                   "M12Prescription","M13","M13Homework",
                                                   "M13Prescription","B1","B1Homework","B1Prescription","ElvaTra-S1","DrVoice-V1","V1"
                                                   };
        #endregion


        #region 窗口显示
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Value passed to ShowWindowAsync to restore and show the window normally.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        #endregion

        /// <summary>
        /// 结束同一账户下已运行的本程序进程，并把本程序窗口显示到前端
        /// </summary>
        public static void KillSameProcess()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);/*同名进程**/

            foreach (Process process in processes)
            {
                // Skips itself, then only considers instances run by the same account as the
                // current one.
                if (process.Id != currentProcess.Id)
                {
                    if (GetProcessUserName(process.Id) == GetProcessUserName(currentProcess.Id))/*运行账户相同**/
                    {
                        // This comparison involves only the current process and not the candidate,
                        // so its outcome is the same for every candidate in the loop.
                        if (Assembly.GetExecutingAssembly().Location.Replace("/ ", "\\ ") == currentProcess.MainModule.FileName)
                        {
                            try
                            {
                                // A failure to kill, e.g. because the process has already exited,
                                // is ignored.
                                process.Kill();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            // Restores the current main window and brings it forward once the duplicates are
            // handled.
            ShowWindowAsync(currentProcess.MainWindowHandle, SW_SHOWNORMAL);
            SetForegroundWindow(currentProcess.MainWindowHandle);//调用api设置成前端显示
        }
        /// <param name="pid">进程编号</param>
        public static string GetProcessUserName(Int32 pid)
        {

            // Queries WMI for the process with this id and asks GetOwner for its account name; the
            // first match decides the result.
            SelectQuery selectQuery = new SelectQuery(string.Format("Select * from Win32_Process WHERE processID={0}", pid.ToString()));
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(selectQuery);
            try
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    ManagementBaseObject argList = obj.GetMethodParameters("GetOwner");
                    ManagementBaseObject retVal = obj.InvokeMethod("GetOwner", argList, null);
                    return retVal["User"].ToString();
                }
            }
            catch
            {
                // Any failure in the query or the GetOwner call is reported as "SYSTEM", while an
                // id with no match yields null.
                return "SYSTEM";
            }
            return null;
        }
        /// <summary>
        /// 进程是否运行
        /// </summary>
        public static bool Exist(string pname)
        {
            return Process.GetProcessesByName(pname).Length > 0;
        }
        /// <summary>
        /// 简化版获取进程数组的函数
        /// </summary>
        public static Process[] GetProcessesByName(string pname)
        {
            // Returns null rather than an empty array for names containing "vshost", so callers
            // passing such names must expect null.
            if (pname.Contains("vshost"))
            {
                return null;
            }

            return Process.GetProcessesByName(pname);
        }
        public static Process[] GetProcessesByMyself()
        {
            string pname = Process.GetCurrentProcess().ProcessName;
            return GetProcessesByName(pname);
        }
        public static void KillProcess(string pname)
        {
            // Kills every running instance of each listed training program before handling the
            // given name.
            foreach (var name in NewProjectNames)
            {
                if (Exist(name))
                {
                    Process[] processes = GetProcessesByName(name);

                    try
                    {
                        // One failed Kill leaves the rest of this array untouched, since the
                        // exception ends the ForEach.
                        Array.ForEach(processes, p => p.Kill());
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Maps the debugging host name to the plain one, because the wrapper returns null for
            // any name containing "vshost".
            if (pname == "ZenleLia.vshost")
            {
                pname = "ZenleLia";
            }
            Process[] process = GetProcessesByName(pname);
            try
            {
                // A null array from the wrapper or a failed Kill is swallowed here.
                Array.ForEach(process, p => p.Kill());
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// 是否有训练程序正在运行。
        /// </summary>
        public static bool HasRehabExeRunning()
        {
            // True as soon as any listed program has at least one running process.
            foreach (var name in NewProjectNames)
            {
                if (Exist(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 当前运行参与的程序名称
        /// </summary>
        public static string ProcessName()
        {
            // Returns the first running program in list order, or an empty string when none runs.
            foreach (var name in NewProjectNames)
            {
                if (Exist(name))
                    return name;
            }
            return "";


        }
    }
}
