/*
 * Checks ScalerService.BuildICFReport on voice measurements: each test builds a ScalerInfo as the
 * sheet does, runs the assessment, then reads single items back to check their level and two
 * description lines. Norms depend on age and sex: adults of each sex get a normal range, children
 * get a relative age, and an item without norms is left unscored.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZenleLia.Enums;
using ZenleLia.Helper;
using ZenleLia.Model;

namespace ZenleLia.Tests
{
    public class ScalerServiceTests
    {
        /// <summary>
        /// 与 ICFSheet 一样构造量表并评估
        /// </summary>
        private static ScalerInfo Assess(int age, ICFSex sex, params (ICFCategory Category, ICFItemType Type, double Value)[] values)
        {
            var info = new ScalerInfo
            {
                Age = age,
                Sex = sex,
                ProjectList = new List<ProjectInfo>
                {
                    new ProjectInfo
                    {
                        Type = ICFProjectType.SpeechVoice,
                        CategoryList = values.GroupBy(m => m.Category).Select(g => new CategoryInfo
                        {
                            Type = g.Key,
                            ItemList = g.Select(m => new ItemInfo { Type = m.Type, InputValue = m.Value }).ToList()
                        }).ToList()
                    }
                }
            };
            return new ScalerService().BuildICFReport(info);
        }

        private static ItemInfo Item(ScalerInfo info, ICFItemType type)
        {
            // Searches every category of every project; Single throws if the type is absent or
            // repeated, so each test passes each item type once.
            return info.ProjectList.SelectMany(p => p.CategoryList).SelectMany(c => c.ItemList).Single(m => m.Type == type);
        }

        [Fact]
        public void AdultReportGivesLevelArrowRangeAndExplanation()
        {
            var info = Assess(30, ICFSex.male,
                (ICFCategory.VoiceProduced, ICFItemType.VoiceMPT, 12),
                (ICFCategory.VoiceProduced, ICFItemType.VoiceF0, 210),
                (ICFCategory.VoiceProduced, ICFItemType.VoiceFFV, 2),
                (ICFCategory.VoiceQuality, ICFItemType.VoiceNNE, -4));

            var mpt = Item(info, ICFItemType.VoiceMPT);
            Assert.True(mpt.IsScalerSuccess);
            // 12 s against a normal of at least 20 s (W = 0 s for a man) is 8 s short out of 20,
            // i.e. 40 %, which lands in the moderate band, number 2.
            Assert.Equal("Moderate Impairment(2)", mpt.LevelDesc + "(" + mpt.LevelNum + ")");
            // The arrow gives the direction of the deviation: ↓ below the norm, ↑ above it, none
            // when within range as for FFV.
            Assert.Equal("MPT 12 s ↓  (normal ≥ 20 s)", mpt.BaseDescFirst);
            Assert.Equal("Moderate impairment of breath support for phonation: phonation time is too short.", mpt.BaseDescSecond);

            var f0 = Item(info, ICFItemType.VoiceF0);
            Assert.Equal(ICFImpairmentLevel.Moderate, f0.Level);
            Assert.Equal("F0 210 Hz ↑  (normal 90–160 Hz)", f0.BaseDescFirst);
            Assert.Equal("Moderate impairment of pitch control: the speaking pitch is too high.", f0.BaseDescSecond);

            var ffv = Item(info, ICFItemType.VoiceFFV);
            Assert.Equal(ICFImpairmentLevel.None, ffv.Level);
            Assert.Equal("FFV 2 Hz (normal ≤ 3 Hz)", ffv.BaseDescFirst);
            Assert.Equal("No impairment of pitch stability.", ffv.BaseDescSecond);

            Assert.Equal(ICFImpairmentLevel.Severe, Item(info, ICFItemType.VoiceNNE).Level);
        }

        [Fact]
        public void LevelBoundariesFollowTheQualifierScale()
        {
            // MPT of a man: L = 20 s, W = 0 s
            var info = Assess(30, ICFSex.male,
                (ICFCategory.VoiceProduced, ICFItemType.VoiceMPT, 19.5),
                (ICFCategory.VoiceProduced, ICFItemType.VoiceMCA, 9),
                (ICFCategory.VoiceProduced, ICFItemType.VoiceVCCR, 99));

            // 19.5 s is 0.5 s short of L = 20 s over a span of 20 s, 2.5 %, inside the 0–4 %
            // no-impairment band of the ICF qualifier scale; MCA's 25 % sits on the lower edge of
            // the moderate band, and VCCR's 97.5 % is above 95 %, giving Complete.
            Assert.Equal(ICFImpairmentLevel.None, Item(info, ICFItemType.VoiceMPT).Level);
            // MCA: L = 12 s, p = 25 → Moderate; VCCR: L = 60 %, W = 100 %, p = 97.5 → Complete
            Assert.Equal(ICFImpairmentLevel.Moderate, Item(info, ICFItemType.VoiceMCA).Level);
            Assert.Equal(ICFImpairmentLevel.Complete, Item(info, ICFItemType.VoiceVCCR).Level);
        }

        [Fact]
        public void WomanIsScoredOnTheFemaleNorms()
        {
            var f0 = Item(Assess(30, ICFSex.female, (ICFCategory.VoiceProduced, ICFItemType.VoiceF0, 210)), ICFItemType.VoiceF0);

            // The same 210 Hz that is Moderate for a man falls inside the female range of 170–250
            // Hz, so there is neither an arrow nor an impairment.
            Assert.Equal(ICFImpairmentLevel.None, f0.Level);
            Assert.Equal("F0 210 Hz (normal 170–250 Hz)", f0.BaseDescFirst);
        }

        [Fact]
        public void ChildGetsTheRelativeAgeInsteadOfTheRange()
        {
            var info = Assess(8, ICFSex.male,
                (ICFCategory.VoiceProduced, ICFItemType.VoiceMPT, 6),
                (ICFCategory.VoiceProduced, ICFItemType.VoiceMCA, 7));

            var mpt = Item(info, ICFItemType.VoiceMPT);
            Assert.Equal(ICFImpairmentLevel.Moderate, mpt.Level);
            // At age 8 the text names the age whose norms the value matches in place of a normal
            // range; the ↓ still marks the short MPT.
            Assert.Equal("MPT 6 s ↓  Relative age 3–5 years old", mpt.BaseDescFirst);
            Assert.Equal("MCA 7 s Relative age 8 years old", Item(info, ICFItemType.VoiceMCA).BaseDescFirst);
        }

        [Fact]
        public void ItemWithoutNormsStaysUnspecified()
        {
            var item = Item(Assess(30, ICFSex.male, (ICFCategory.VoiceProduced, ICFItemType.VoiceHNF, 30)), ICFItemType.VoiceHNF);

            Assert.False(item.IsScalerSuccess);
            // HNF has no norms, so scoring is marked unsuccessful, the level number is 8 and no
            // first description is produced.
            Assert.Equal(8, item.LevelNum);
            Assert.Null(item.BaseDescFirst);
        }
    }
}
