/*
 * Reports how many waveform playback and recording devices Windows counts, through two winmm
 * imports. It also opens the Sound control panel on its Playback or Recording tab by starting
 * control.exe with mmsys.cpl and a tab index.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZenleLia.Helper
{
    /// <summary>
    /// 音频设备检测
    /// </summary>
    public static class AudioDeviceHelper
    {
        /// <summary>
        /// winmm returns zero when no device is present or when the query fails. Each call asks
        /// again, with no caching.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern int waveOutGetNumDevs();
        [DllImport("winmm.dll")]
        private static extern int waveInGetNumDevs();

        /// <summary>
        /// 播放设备数量
        /// </summary>
        public static int GetAudioPlayDeviceCount()
        {
            return waveOutGetNumDevs();
        }

        /// <summary>
        /// 录音设备数量
        /// </summary>
        public static int GetAudioRecordDeviceCount()
        {
            return waveInGetNumDevs();
        }

        /// <summary>
        /// 打开声音控制面板的播放页
        /// </summary>
        public static void ShowAudioPlayDevice()
        {
            Process.Start("control.exe", "mmsys.cpl,,0");
        }

        /// <summary>
        /// 打开声音控制面板的录制页
        /// </summary>
        public static void ShowAudioRecordDevice()
        {
            Process.Start("control.exe", "mmsys.cpl,,1");
        }
    }
}
