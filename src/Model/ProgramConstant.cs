using System.Collections.Generic;
using ZenleLia.Helper;

namespace ZenleLia.Model
{
    /// <summary>
    /// 程序全局变量
    /// </summary>
    public static class ProgramConstant
    {
        /// <summary>
        /// 当前登录账户
        /// </summary>
        public static DtoOutAccount CurAccount;
        /// <summary>
        /// 登录应答，StateMsg 为会话令牌
        /// </summary>
        public static DtoLoginResult Token;
        /// <summary>
        /// 最近一次 ICF 评估结果
        /// </summary>
        public static ScalerInfo scalerInfo;
        /// <summary>
        /// 系统设置
        /// </summary>
        public static Setting CurSetting;
        /// <summary>
        /// 对象存储客户端
        /// </summary>
        public static OssDownload _OssDownload = new OssDownload();
        /// <summary>
        /// 下载队列锁
        /// </summary>
        public static object _DownLock = new object();
        /// <summary>
        /// 等待下载的项
        /// </summary>
        public static List<RehabDownloadStuct> waitItems = new List<RehabDownloadStuct>();
        /// <summary>
        /// 正在下载的项（最多三个）
        /// </summary>
        public static List<RehabDownloadStuct> downloadItems = new List<RehabDownloadStuct>();
    }
}
