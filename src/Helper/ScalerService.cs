/*
 * Fills in an ICF scale report in place. For each entered item it finds the matching reference
 * data by project, category and item type, then picks the impairment level whose value, sex and
 * age conditions fit. It then composes two description strings for that item. Reference data comes
 * from InitQueryDictionary, built once per call for the subject's age. Items without reference
 * data are skipped untouched, items whose value fits no level are only marked unsuccessful, and
 * the same ScalerInfo instance is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenleLia.Enums;
using ZenleLia.Model;

namespace ZenleLia.Helper
{
    /// <summary>
    /// 量表服务类
    /// </summary>
    public partial class ScalerService
    {
        /// <summary>
        /// 构造完整的ICF量表
        /// Construct complete ICF Report
        /// </summary>
        public ScalerInfo BuildICFReport(ScalerInfo info)
        {
            int age = info.Age;
            ICFSex sex = info.Sex;
            List<ProjectQuery> queryAllProjects = InitQueryDictionary(age);
            foreach (var project in info.ProjectList)
            {
                foreach (var category in project.CategoryList)
                {
                    foreach (var item in category.ItemList)
                    {
                        // Items whose project, category or item type has no reference entry keep
                        // their previous values.
                        var qProject = queryAllProjects.FirstOrDefault(e => e.Type == project.Type);
                        if (qProject == null)
                            continue;
                        var qCategory = qProject.CategoryList.FirstOrDefault(e => e.Type == category.Type);
                        if (qCategory == null)
                            continue;
                        var qItem = qCategory.ItemList.FirstOrDefault(e => e.Type == item.Type);
                        if (qItem == null)
                            continue;
                        // A null bound counts as unrestricted; the first node in list order whose
                        // bounds include the value and whose sex and age fit wins.
                        var query = qItem.InfoList.FirstOrDefault(node =>
                            (!node.MaxValue.HasValue || node.MaxValue >= item.InputValue) &&
                            (!node.MinValue.HasValue || node.MinValue <= item.InputValue) &&
                            (!node.Sex.HasValue || node.Sex == sex) && (!node.MinAge.HasValue || node.MinAge <= age) &&
                            (!node.MaxAge.HasValue || node.MaxAge >= age));
                        if (query == null)
                        {
                            // No level fits, so both descriptions are left as they were.
                            item.IsScalerSuccess = false;
                            continue;
                        }
                        else
                        {
                            item.IsScalerSuccess = true;
                            item.Level = query.Level;
                        }


                        // BaseDesc is a format string whose {0} receives the input value; a null
                        // BaseDesc yields empty text.
                        string desc = qItem.BaseDesc;
                        string range = qItem.NormalRangeList
                            .FirstOrDefault(node =>
                                (!node.Sex.HasValue || node.Sex == sex) && (!node.MinAge.HasValue || node.MinAge <= age) &&
                                (!node.MaxAge.HasValue || node.MaxAge >= age))?.Range;

                        // The None-level node supplies the normal value range used for the arrow
                        // marks.
                        var dicQuery = qItem.InfoList.FirstOrDefault(node =>
                            (node.Level == ICFImpairmentLevel.None) && (!node.Sex.HasValue || node.Sex == sex) &&
                            (!node.MinAge.HasValue || node.MinAge <= age) &&
                            (!node.MaxAge.HasValue || node.MaxAge >= age));


                        // Example: with a normal node of Min 10 and Max 20, an input of 25 gets "
                        // ↑ " and 5 gets " ↓ "; a null bound makes that comparison false, so that
                        // side gets no arrow.
                        if (dicQuery != null && item.InputValue > dicQuery.MaxValue)
                            item.BaseDescFirst = String.Format("{0} ↑ ", String.Format(desc ?? "", item.InputValue));
                        else if (dicQuery != null && item.InputValue < dicQuery.MinValue)
                            item.BaseDescFirst = String.Format("{0} ↓ ", String.Format(desc ?? "", item.InputValue));
                        else
                            item.BaseDescFirst = String.Format("{0}", String.Format(desc ?? "", item.InputValue));

                        // Adults get the normal range text appended; a null range appends nothing.
                        if (age >= 18)
                        {
                            item.BaseDescFirst += range;
                        }
                        else
                        {
                            var relativeAge = qItem.RelativeAgeList.FirstOrDefault(node =>
                                (!node.Min.HasValue || node.Min <= item.InputValue) &&
                                (!node.Max.HasValue || node.Max >= item.InputValue));


                            // For minors, an impaired value shows the relative age of the bracket
                            // containing it, while a normal value reports the subject's own age,
                            // as long as the item has relative-age data.
                            if (relativeAge != null && item.Level != ICFImpairmentLevel.None)
                            {
                                item.BaseDescFirst += String.Format(" Relative age {0}", relativeAge.Age);
                            }

                            if (qItem.RelativeAgeList.Count > 0 && item.Level == ICFImpairmentLevel.None)
                                item.BaseDescFirst += String.Format(" Relative age {0} years old", age);
                        }


                        // The second description must match the level found above and, where the
                        // node sets it, the same too-high flag; it becomes null when no node
                        // matches.
                        item.BaseDescSecond = qItem.SecondList.FirstOrDefault(node =>
                            node.Level == query.Level &&
                            (!node.IsTooHigh.HasValue || node.IsTooHigh == query.IsTooHigh) &&
                            (!node.MinAge.HasValue || node.MinAge <= age) &&
                            (!node.MaxAge.HasValue || node.MaxAge >= age)
                        )?.BaseDescSecond;
                    }
                }
            }
            return info;
        }
    }
}
