/*
 * Product and version records used to build the product list, plus the queue entry that pairs a
 * product control with the RehabItemType it downloads.
 */
using ZenleLia.UserControls;

namespace ZenleLia.Model
{
    /// <summary>
    /// 康复训练产品
    /// </summary>
    public class DtoRehabilitation
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string EName { get; set; }
        public string Thumbnail { get; set; }
        public string Introduction { get; set; }
    }

    /// <summary>
    /// 康复训练版本
    /// </summary>
    public class RehabilitationVersion
    {
        /// <summary>
        /// The page matches versions to products by this ID.
        /// </summary>
        public int ID { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// 正在下载的目标版本
        /// </summary>
        public string TargetVersionNumber { get; set; }
    }

    /// <summary>
    /// 下载队列中的一项
    /// </summary>
    public class RehabDownloadStuct
    {
        /// <summary>
        /// Removal finds entries by reference equality on this control together with the type.
        /// </summary>
        public btn_ProductsItem RehabItem { get; set; }
        public RehabItemType RehabItemType { get; set; }
    }
}
