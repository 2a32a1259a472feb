using System.ComponentModel;

namespace ZenleLia.Enums
{
    /// <summary>
    /// Values start at 1, so default(ICFCategory), which is 0, matches no named member.
    /// </summary>
    public enum ICFCategory
    {
        [Description("嗓音产生")]
        VoiceProduced = 1,
        [Description("嗓音音质")]
        VoiceQuality = 2
    }

    /// <summary>
    /// ICF 损伤等级
    /// </summary>
    public enum ICFImpairmentLevel
    {
        /// <summary>
        /// 无
        /// </summary>
        [Description("No Impairment")]
        None = 0,
        /// <summary>
        /// 轻度
        /// </summary>
        [Description("Mild Impairment")]
        Mild = 1,
        /// <summary>
        /// 中度
        /// </summary>
        [Description("Moderate Impairment")]
        Moderate = 2,
        /// <summary>
        /// 重度
        /// </summary>
        [Description("Severe Impairment")]
        Severe = 3,
        /// <summary>
        /// 完全损伤
        /// </summary>
        [Description("Complete Impairment")]
        Complete = 4,
        /// <summary>
        /// 未特指
        /// </summary>
        [Description("未特指")]
        Unspecific = 8,
        /// <summary>
        /// 不适用
        /// </summary>
        [Description("不适用")]
        NotApplicable = 9
    }

    /// <summary>
    /// ICF 类型
    /// </summary>
    public enum ICFItemType
    {
        /// <summary>
        /// 最长声时===阈值构音障碍
        /// </summary>
        [Description("最长声时MPT")]
        VoiceMPT = 1,
        /// <summary>
        /// 言语基频
        /// </summary>
        [Description("言语基频F<sub>0</sub>")]
        VoiceF0 = 2,
        /// <summary>
        /// 声颤===变异性构音障碍 基频震颤
        /// </summary>
        [Description("基频震颤 F<sub>0</sub>t")]
        VoiceFFV = 3,
        /// <summary>
        /// 接触率===共鸣障碍 声带接触率
        /// </summary>
        [Description("声带接触率 CQ")]
        VoiceVCCR = 4,
        /// <summary>
        /// 前位聚焦提示==共振峰频率F2 /u/ 前位聚焦音
        /// </summary>
        [Description("共振峰频率F<sub>2</sub>/u/（前位聚焦）")]
        VoiceOAF = 5,
        /// <summary>
        /// 后位聚焦假说==共振峰频率F2 /i/ 后位聚焦音
        /// </summary>
        [Description("共振峰频率F<sub>2</sub>/i/（后位聚焦）")]
        VoicePFM = 6,
        /// <summary>
        /// 粗糙声===麻痹性构音障碍 基频微扰
        /// </summary>
        [Description("基频微扰Jitter（粗糙声）")]
        VoiceJitter = 7,
        /// <summary>
        /// 气息声===麻痹性构音障碍 声门噪声
        /// </summary>
        [Description("声门噪声NNE（气息声）")]
        VoiceNNE = 8,
        /// <summary>
        /// 鼻音功能亢进===共鸣障碍 流量
        /// </summary>
        [Description("鼻流量 NL（鼻音功能亢进）（%）")]
        VoiceHNF = 9,
        /// <summary>
        /// 鼻音功能低下===器官功能衰竭性损伤 流量
        /// </summary>
        [Description("鼻流量 NL（鼻音功能低下）（%）")]
        VoiceLNF = 10,
        /// <summary>
        /// 器质性障碍===共鸣障碍 数数能力
        /// </summary>
        [Description("最大数数能力 MCA（秒）")]
        VoiceMCA = 11,
        /// <summary>
        /// 持续性发声困难===线性声质微扰 接触率微扰
        /// </summary>
        [Description("接触率微扰 CQP （%）")]
        VoiceCQP = 12,
        /// <summary>
        /// 嘶哑声===听觉性障碍 幅度微扰
        /// </summary>
        [Description("幅度微扰 Shimmer （%）（嘶哑声）")]
        VoiceShimmer = 13,
    }


    /// <summary>
    /// ICF类别
    /// </summary>
    public enum ICFProjectType
    {
        [Description("言语嗓音功能")]
        SpeechVoice = 1,
    }

    /// <summary>
    /// 性别
    /// </summary>
    public enum ICFSex
    {
        /// <summary>
        /// Numbering starts at 1, so an unset ICFSex (0) is neither male nor female.
        /// </summary>
        [Description("男")]
        male = 1,
        [Description("女")]
        female = 2
    }

    /// <summary>
    /// Values start at 1, so a LoginState left at its default (0) names none of these states.
    /// </summary>
    public enum LoginState
    {
        [Description("登录所需字段为空")]
        FiledEmpty = 1,
        [Description("登录中")]
        Logining = 2,
        [Description("登录成功")]
        LoginSuccess = 3,
        [Description("不能重复登录")]
        LocalLogged = 4,
        [Description("账户密码错误")]
        AccountError = 5,
        [Description("网络错误")]
        NetError = 6
    }
}
namespace ZenleLia.Enums
{
    /// <summary>
    /// Endpoint and BucketName are static fields, not consts. They are read from GetConfigerHelper
    /// when this class is first used. If that read throws, the error surfaces as a
    /// TypeInitializationException, and every later access to the class fails the same way.
    /// </summary>
    internal class InnerConstValue
    {
        public static string Endpoint =ZenleLia.Helper.GetConfigerHelper.GetEndpoint();
        public static string BucketName = ZenleLia.Helper.GetConfigerHelper.GetBucketName();
        public const string BannerUrl = "http://api.example/client/bannerurl";
        /// <summary>
        /// 窗体间传递数据标幟位
        /// </summary>
        public const int WM_COPYDATA = 74;


        public const string AccessKeyId = @"YOUR_ACCESS_KEY_ID";
        public const string AccessKeySecret = @"YOUR_ACCESS_KEY_SECRET";

        public const string BucketNameAndroid = @"YOUR_ANDROID_BUCKET";
    }
}
namespace ZenleLia.Helper
{
    /// <summary>
    /// Members take implicit values from 0 in release order, so Unknow is the default. Numeric
    /// comparisons follow that order, with HigherThanWindows7 covering everything newer.
    /// </summary>
    public enum OSType
    {
        Unknow,
        Windows95,
        Windows98,
        WindowsMe,
        WindowsNT35,
        WindowsNT40,
        Windows2000,
        WindowsXP,
        Windows2003,
        WindowsVista,
        Windows7,
        HigherThanWindows7
    }
}
namespace ZenleLia.Model
{
    /// <summary>
    /// Unload is 0, so a default LoadState means not downloaded. The values run 0 through 7 even
    /// though some are written in hex.
    /// </summary>
    public enum LoadState
    {
        /// <summary>
        /// 未下载
        /// </summary>
        Unload = 0x0,
        /// <summary>
        /// 加入下载队列
        /// </summary>
        InDownloadQueue = 1,
        /// <summary>
        /// 准备下载
        /// </summary>
        ReadyToDownload = 0x2,
        /// <summary>
        /// 加载中
        /// </summary>
        Loading = 3,
        /// <summary>
        /// 已下载完成
        /// </summary>
        Loaded = 4,
        /// <summary>
        /// 待更新
        /// </summary>
        ToBeUpdated = 5,
        /// <summary>
        /// Every value here is explicit, so adding a member does not renumber the existing ones.
        /// </summary>
        UnCompressing = 6,
        /// <summary>
        /// 暂停
        /// </summary>
        Paused = 7,
    }
}
namespace ZenleLia.Model
{
    public enum RehabItemType
    {
        /// <summary>
        /// Empty is 0 and therefore the default. Tarining takes 1 implicitly.
        /// </summary>
        Empty=0,
        /// <summary>
        /// 康复训练
        /// </summary>
        Tarining,
    }
}
namespace ZenleLia.Pages
{
    public delegate void JumpToResult();
}
namespace ZenleLia.UserControls
{
    using ZenleLia.Model;

    public delegate void AddToDownloadListHandler(object sender, RehabItemType itemtype);
    public delegate void RemoveFromDownloadListHandler(object sender, RehabItemType itemtype);
}
