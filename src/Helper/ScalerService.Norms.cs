/*
 * Builds the voice norm lookup table for one age. A static table of measures and their normal
 * limits becomes ItemQuery entries that hold value intervals per impairment level, normal-range
 * text, relative-age thresholds and level texts. InitQueryDictionary picks the age band and groups
 * measures by ICF category. BuildItemQuery reads each limit for that band and sex through Limit.
 * Bands and Edge put the level boundaries at fixed percentages of the distance from the normal
 * limit to the worst value. Male and female entries merge into one set without a sex whenever both
 * limits agree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZenleLia.Enums;
using ZenleLia.Model;

namespace ZenleLia.Helper
{
    /// <summary>
    /// 量表服务类：嗓音常模
    /// </summary>
    public partial class ScalerService
    {
        /// <summary>
        /// 年龄段的起始年龄与文字
        /// </summary>
        private static readonly int[] BandMinAge = { 3, 6, 8, 11, 14, 18 };
        /// <summary>
        /// The labels line up index for index with BandMinAge. The last label stops at 50, but
        /// every age of 18 or more selects that band.
        /// </summary>
        private static readonly string[] BandText = { "3–5", "6–7", "8–10", "11–13", "14–17", "18–50" };

        /// <summary>
        /// ICF 通用限定值：轻度、中度、重度、完全损伤的损伤百分比 p 的下界
        /// </summary>
        private static readonly double[] LevelFloor = { 5, 25, 50, 96 };

        /// <summary>
        /// 嗓音常模（shared/icf-norms.md）。正常下限、上限按年龄段以逗号分隔，只有一项时适用所有年龄，男/女不同时以斜杠分隔；
        /// 低侧最差值为 0，高侧最差值为 null 时取上限的两倍。
        /// </summary>
        private static readonly Norm[] Norms =
        {
            new Norm(ICFCategory.VoiceProduced, ICFItemType.VoiceMPT, "MPT", "s", "5,7,9/8,11/10,14/12,20/15", null, null, true,
                "breath support for phonation", "phonation time is too short", null),
            new Norm(ICFCategory.VoiceProduced, ICFItemType.VoiceMCA, "MCA", "s", "4,5,6,8/7,10/9,12/10", null, null, true,
                "breath and voice coordination", "counting on one breath is too short", null),
            new Norm(ICFCategory.VoiceProduced, ICFItemType.VoiceF0, "F0", "Hz", "250,240,220,180/210,110/180,90/170", "350,330,310,280/300,180/270,160/250", null, false,
                "pitch control", "the speaking pitch is too low", "the speaking pitch is too high"),
            new Norm(ICFCategory.VoiceProduced, ICFItemType.VoiceFFV, "FFV", "Hz", null, "3", 12, false,
                "pitch stability", null, "the pitch trembles (vocal tremor)"),
            new Norm(ICFCategory.VoiceProduced, ICFItemType.VoiceVCCR, "VCCR", "%", "40", "60", 100, false,
                "vocal fold closure", "the vocal folds close too little (breathy voice)", "the vocal folds close too hard (pressed voice)"),
            new Norm(ICFCategory.VoiceProduced, ICFItemType.VoiceCQP, "CQP", "%", null, "2", 20, false,
                "steady vocal fold contact", null, "the contact varies too much from cycle to cycle"),
            new Norm(ICFCategory.VoiceQuality, ICFItemType.VoiceJitter, "Jitter", "%", null, "1", 20, false,
                "pitch regularity", null, "the pitch varies from cycle to cycle (rough voice)"),
            new Norm(ICFCategory.VoiceQuality, ICFItemType.VoiceShimmer, "Shimmer", "%", null, "3", 30, false,
                "loudness regularity", null, "the loudness varies from cycle to cycle (hoarse voice)"),
            new Norm(ICFCategory.VoiceQuality, ICFItemType.VoiceNNE, "NNE", "dB", null, "-10", 0, false,
                "glottal closure", null, "there is too much glottal noise (breathy voice)"),
            new Norm(ICFCategory.VoiceQuality, ICFItemType.VoiceOAF, "F2 /u/", "Hz", null, "1200,1200,1200,1200,900/1000,900/1000", null, false,
                "tongue placement for /u/", null, "the tongue sits too far forward (front focus)"),
            new Norm(ICFCategory.VoiceQuality, ICFItemType.VoicePFM, "F2 /i/", "Hz", "2800,2800,2800,2800,2000/2300,2000/2300", null, null, false,
                "tongue placement for /i/", "the tongue sits too far back (back focus)", null),
        };

        /// <summary>
        /// 按年龄构造常模查询表
        /// </summary>
        private List<ProjectQuery> InitQueryDictionary(int age)
        {
            // FindLastIndex gives the last band whose start age is not above age, e.g. 9 gives
            // index 2 (8–10) and 60 gives 5. Ages under 3 give −1, which is clamped to the
            // youngest band.
            int band = Math.Max(0, Array.FindLastIndex(BandMinAge, min => min <= age));
            return new List<ProjectQuery>
            {
                new ProjectQuery
                {
                    // GroupBy keeps first-appearance order, so categories and their items come out
                    // in Norms order: VoiceProduced, then VoiceQuality.
                    Type = ICFProjectType.SpeechVoice,
                    CategoryList = Norms.GroupBy(n => n.Category).Select(g => new CategoryQuery
                    {
                        Type = g.Key,
                        ItemList = g.Select(n => BuildItemQuery(n, band)).ToList()
                    }).ToList()
                }
            };
        }

        private static ItemQuery BuildItemQuery(Norm norm, int band)
        {
            // The input value goes into the {0} slot, e.g. MPT gives "MPT {0} s".
            var item = new ItemQuery { Type = norm.Type, BaseDesc = norm.Name + " {0} " + norm.Unit };
            foreach (ICFSex sex in new[] { ICFSex.male, ICFSex.female })
            {
                double? min = Limit(norm.Min, band, sex), max = Limit(norm.Max, band, sex);
                ICFSex other = sex == ICFSex.male ? ICFSex.female : ICFSex.male;
                // When both limits equal the other sex's, every entry gets a null Sex and the loop
                // stops after the male pass, so one set serves both sexes. For example, MPT in
                // band 0 ("5") is shared, while band 2 ("9/8") yields separate male and female
                // sets.
                bool sameForBoth = min == Limit(norm.Min, band, other) && max == Limit(norm.Max, band, other);
                ICFSex? nodeSex = sameForBoth ? (ICFSex?)null : sex;
                //先列损伤区间，边界值归入较重的等级；其后是无损伤区间
                if (min.HasValue) item.InfoList.AddRange(Bands(min.Value, 0, nodeSex));
                // A null HighWorst doubles the upper limit, e.g. the F0 upper limit of 350 Hz in
                // band 0 puts the worst value at 700 Hz.
                if (max.HasValue) item.InfoList.AddRange(Bands(max.Value, norm.HighWorst ?? 2 * max.Value, nodeSex));
                // The unimpaired interval runs between the 5 % points of each side, not between
                // the raw limits. With MPT's 5 s limit and worst 0, MinValue is 4.75, the same
                // value that closes the mild interval.
                item.InfoList.Add(new InfoQuery
                {
                    Sex = nodeSex,
                    Level = ICFImpairmentLevel.None,
                    MinValue = min.HasValue ? Edge(min.Value, 0, LevelFloor[0]) : (double?)null,
                    MaxValue = max.HasValue ? Edge(max.Value, norm.HighWorst ?? 2 * max.Value, LevelFloor[0]) : (double?)null
                });
                // Shows both limits as a range, or a single limit with ≥ or ≤. VCCR, for example,
                // gives " (normal 40–60 %)".
                string range = min.HasValue && max.HasValue ? string.Format("{0}–{1}", min, max) : min.HasValue ? "≥ " + min : "≤ " + max;
                item.NormalRangeList.Add(new NormalRangeQuery { Sex = nodeSex, Range = string.Format(" (normal {0} {1})", range, norm.Unit) });
                if (sameForBoth) break;
            }
            // Only MPT and MCA set this. Thresholds run from the oldest band down and use each
            // band's male (first) value, so MPT gives 20, 14, 11, 9, 7, 5. The closing under-3
            // entry has no Min.
            if (norm.HasRelativeAge)
            {
                for (int i = BandMinAge.Length - 1; i >= 0; i--)
                {
                    item.RelativeAgeList.Add(new RelativeAgeQuery { Min = Limit(norm.Min, i, ICFSex.male), Age = BandText[i] + " years old" });
                }
                item.RelativeAgeList.Add(new RelativeAgeQuery { Age = "under 3 years old" });
            }
            // The no-impairment text comes first. A side whose text is null, such as the low side
            // of FFV, adds no level texts.
            item.SecondList.Add(new SecondQuery { Level = ICFImpairmentLevel.None, BaseDescSecond = "No impairment of " + norm.Function + "." });
            item.SecondList.AddRange(Seconds(norm, false, norm.LowText));
            item.SecondList.AddRange(Seconds(norm, true, norm.HighText));
            return item;
        }

        /// <summary>
        /// 正常界限 limit 一侧的轻度至完全损伤区间，最差值为 worst
        /// </summary>
        private static IEnumerable<InfoQuery> Bands(double limit, double worst, ICFSex? sex)
        {
            // The side comes from where the worst value lies. Worst 0 below a positive lower limit
            // is the low side, while NNE's worst 0 above its −10 dB limit counts as too high.
            bool tooHigh = worst > limit;
            // Walks from floor 96 (enum value 4) down to floor 5 (enum value 1). The heaviest
            // interval has a null far bound, so it stays open.
            for (int i = LevelFloor.Length - 1; i >= 0; i--)
            {
                // With MPT's 5 s lower limit and worst 0, the low-side intervals come out as ≤
                // 0.2, 0.2–2.5, 2.5–3.75 and 3.75–4.75, heaviest first.
                double? near = Edge(limit, worst, LevelFloor[i]);
                double? far = i == LevelFloor.Length - 1 ? (double?)null : Edge(limit, worst, LevelFloor[i + 1]);
                yield return new InfoQuery
                {
                    Sex = sex,
                    Level = (ICFImpairmentLevel)(i + 1),
                    IsTooHigh = tooHigh,
                    MinValue = tooHigh ? near : far,
                    MaxValue = tooHigh ? far : near
                };
            }
        }

        /// <summary>
        /// 损伤百分比 p = |v − L| / |W − L| × 100 对应的取值 v
        /// </summary>
        private static double Edge(double limit, double worst, double p)
        {
            // Interpolates linearly from limit toward worst, and works on either side because
            // worst − limit carries the sign. For example, VCCR's upper limit of 60 with worst 100
            // gives 70 at p = 25.
            return limit + p / 100 * (worst - limit);
        }

        private static IEnumerable<SecondQuery> Seconds(Norm norm, bool tooHigh, string text)
        {
            if (text == null) yield break;
            for (int i = 0; i < LevelFloor.Length; i++)
            {
                // string.Format writes the level through the enum's ToString, so the sentence
                // starts with the member name.
                var level = (ICFImpairmentLevel)(i + 1);
                yield return new SecondQuery
                {
                    Level = level,
                    IsTooHigh = tooHigh,
                    BaseDescSecond = string.Format("{0} impairment of {1}: {2}.", level, norm.Function, text)
                };
            }
        }

        private static double? Limit(string limits, int band, ICFSex sex)
        {
            // Null means the measure has no limit on that side, and the caller then skips that
            // side.
            if (limits == null) return null;
            string[] bands = limits.Split(',');
            // A single comma item applies to every band. Otherwise the string needs one item per
            // band (six), or indexing throws. Males take the first slash part and females the
            // last, so an item without a slash serves both: "9/8" gives 9 and 8.
            string[] sexes = bands[bands.Length == 1 ? 0 : band].Split('/');
            // InvariantCulture parses the decimal point and the minus of "-10" the same way under
            // any system locale.
            return double.Parse(sexes[sex == ICFSex.female ? sexes.Length - 1 : 0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 一项指标的常模
        /// </summary>
        private class Norm
        {
            public readonly ICFCategory Category;
            public readonly ICFItemType Type;
            public readonly string Name, Unit, Min, Max, Function, LowText, HighText;
            /// <summary>
            /// This is the worst value on the high side only. The low side always uses 0 in
            /// BuildItemQuery.
            /// </summary>
            public readonly double? HighWorst;
            /// <summary>
            /// When set, BuildItemQuery adds the relative-age list built from the Min limits.
            /// </summary>
            public readonly bool HasRelativeAge;

            public Norm(ICFCategory category, ICFItemType type, string name, string unit, string min, string max, double? highWorst,
                bool hasRelativeAge, string function, string lowText, string highText)
            {
                Category = category;
                Type = type;
                Name = name;
                Unit = unit;
                Min = min;
                Max = max;
                HighWorst = highWorst;
                HasRelativeAge = hasRelativeAge;
                Function = function;
                LowText = lowText;
                HighText = highText;
            }
        }
    }
}
