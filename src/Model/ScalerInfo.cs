/*
 * Data classes for an assessment and its norm lookup. ScalerInfo nests the person's age and sex
 * over projects, categories and items, each with an input value and its graded result. The
 * parallel Query classes nest the per-item intervals, normal-range texts, relative ages and level
 * texts that ScalerService builds. A null Sex on a query entry marks one that serves both sexes.
 */
using System.Collections.Generic;
using ZenleLia.Enums;
using ZenleLia.Helper;

namespace ZenleLia.Model
{
    /// <summary>
    /// 量表：被评估者与各项目的输入和结果
    /// </summary>
    public class ScalerInfo
    {
        public int Age { get; set; }
        public ICFSex Sex { get; set; }
        public List<ProjectInfo> ProjectList { get; set; }
    }

    public class ProjectInfo
    {
        public ICFProjectType Type { get; set; }
        public List<CategoryInfo> CategoryList { get; set; }
    }

    public class CategoryInfo
    {
        public ICFCategory Type { get; set; }
        public List<ItemInfo> ItemList { get; set; }
    }

    public class ItemInfo
    {
        public ICFItemType Type { get; set; }
        public double InputValue { get; set; }
        public bool IsScalerSuccess { get; set; }
        /// <summary>
        /// 损伤等级，未匹配时为未特指
        /// </summary>
        public ICFImpairmentLevel Level { get; set; } = ICFImpairmentLevel.Unspecific;
        public string BaseDescFirst { get; set; }
        public string BaseDescSecond { get; set; }
        public string LevelDesc
        {
            // The text is the enum member's description read through EnumHelper, so it tracks
            // Level, including the Unspecific default.
            get { return EnumHelper.GetDescription(Level); }
        }
        public int LevelNum
        {
            // The raw enum number, e.g. 1 for the level whose ScalerService floor is 5 %.
            get { return (int)Level; }
        }
    }

    /// <summary>
    /// 常模查询：项目
    /// </summary>
    public class ProjectQuery
    {
        public ICFProjectType Type { get; set; }
        public List<CategoryQuery> CategoryList { get; set; }
    }

    public class CategoryQuery
    {
        public ICFCategory Type { get; set; }
        public List<ItemQuery> ItemList { get; set; }
    }

    public class ItemQuery
    {
        public ICFItemType Type { get; set; }
        /// <summary>
        /// 描述格式，{0} 为输入值
        /// </summary>
        public string BaseDesc { get; set; }
        /// <summary>
        /// Each list starts empty so the builder can append without null checks. InfoList gets each
        /// side's impairment intervals, heaviest first, followed by the unimpaired interval.
        /// </summary>
        public List<InfoQuery> InfoList { get; set; } = new List<InfoQuery>();
        public List<NormalRangeQuery> NormalRangeList { get; set; } = new List<NormalRangeQuery>();
        public List<RelativeAgeQuery> RelativeAgeList { get; set; } = new List<RelativeAgeQuery>();
        public List<SecondQuery> SecondList { get; set; } = new List<SecondQuery>();
    }

    /// <summary>
    /// 取值区间对应的损伤等级
    /// </summary>
    public class InfoQuery
    {
        /// <summary>
        /// A null bound is open-ended. The heaviest interval has no far bound, and the unimpaired
        /// interval has no bound on a side without a limit.
        /// </summary>
        public double? MinValue { get; set; }
        public double? MaxValue { get; set; }
        public ICFSex? Sex { get; set; }
        public int? MinAge { get; set; }
        public int? MaxAge { get; set; }
        public ICFImpairmentLevel Level { get; set; }
        /// <summary>
        /// True above the upper limit and false below the lower one. The unimpaired interval leaves
        /// it null.
        /// </summary>
        public bool? IsTooHigh { get; set; }
    }

    /// <summary>
    /// 正常范围文字
    /// </summary>
    public class NormalRangeQuery
    {
        public ICFSex? Sex { get; set; }
        public int? MinAge { get; set; }
        public int? MaxAge { get; set; }
        /// <summary>
        /// Holds text such as " (normal 40–60 %)", with a leading space and the unit.
        /// </summary>
        public string Range { get; set; }
    }

    /// <summary>
    /// 相对年龄
    /// </summary>
    public class RelativeAgeQuery
    {
        /// <summary>
        /// The threshold for the band named in Age. The closing under-3 entry leaves it null.
        /// </summary>
        public double? Min { get; set; }
        public double? Max { get; set; }
        public string Age { get; set; }
    }

    /// <summary>
    /// 等级说明（第二行）
    /// </summary>
    public class SecondQuery
    {
        public ICFImpairmentLevel Level { get; set; }
        /// <summary>
        /// Null on the no-impairment text. True or false picks the side for the impairment texts.
        /// </summary>
        public bool? IsTooHigh { get; set; }
        public int? MinAge { get; set; }
        public int? MaxAge { get; set; }
        public string BaseDescSecond { get; set; }
    }
}
