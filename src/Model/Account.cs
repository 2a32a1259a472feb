/*
 * Data shapes for login replies, remembered local accounts, uploaded client exceptions and the
 * settings record. LoginAccount compares by login name alone, and Setting derives the
 * rehabilitation folder from the download path.
 */
namespace ZenleLia.Model
{
    /// <summary>
    /// 服务器端账户
    /// </summary>
    public class DtoOutAccount
    {
        public int Id { get; set; }
        public string LoginName { get; set; }
        public string AvatarPath { get; set; }
    }

    /// <summary>
    /// 登录应答
    /// </summary>
    public class DtoLoginResult
    {
        public bool State { get; set; }
        /// <summary>
        /// 成功时为会话令牌，失败时为原因
        /// </summary>
        public string StateMsg { get; set; }
        public DtoOutAccount Account { get; set; }
    }

    /// <summary>
    /// 本地记住的账户，以登录名区分
    /// </summary>
    public class LoginAccount
    {
        public string LoginName { get; set; }
        public string AvatarPath { get; set; }

        /// <summary>
        /// Two accounts with the same LoginName are equal even when AvatarPath differs, so a set or
        /// Distinct keeps one entry per name.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is LoginAccount other && other.LoginName == LoginName;
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0, which agrees with Equals treating two null names as equal.
            return LoginName == null ? 0 : LoginName.GetHashCode();
        }
    }

    /// <summary>
    /// 上传到服务器的客户端异常
    /// </summary>
    public class ClientException
    {
        public int UserId { get; set; }
        public string Version { get; set; }
        public string OS { get; set; }
        public string ExpDetail { get; set; }
        public string SubmitTime { get; set; }
    }

    /// <summary>
    /// 系统设置
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// 0 为非离线操作
        /// </summary>
        public int OpMode { get; set; }
        public string DownloadFilePath { get; set; }
        /// <summary>
        /// 康复训练下载目录
        /// </summary>
        public string RehabilitationDownloadPath
        {
            // Computed on every read; for example, DownloadFilePath C:\Data gives
            // C:\Data\Rehabilitation. A null DownloadFilePath makes Path.Combine throw.
            get { return System.IO.Path.Combine(DownloadFilePath, "Rehabilitation"); }
        }
    }
}
