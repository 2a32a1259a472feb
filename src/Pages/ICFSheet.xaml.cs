/*
 * Collects a person's name, sex, birth and evaluation dates plus eleven voice measurements, and
 * checks each measurement when its text box loses focus against a range that may depend on age and
 * sex. Age is derived from the two date pickers whenever a date changes and is shared by the user
 * check and the range lookups. Values that pass are kept in dicVoice keyed by item type. On submit
 * the page checks the user data, that at least one value is stored and that no field still shows
 * an error, then builds a ScalerInfo with one SpeechVoice project split into voice-produced and
 * voice-quality categories. It passes that to ScalerService.BuildICFReport, stores the result in
 * ProgramConstant.scalerInfo and raises JumpToResult. Clicking a label moves focus to its matching
 * text box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Text.RegularExpressions;
using ZenleLia.Helper;
using ZenleLia.Model;
using ZenleLia.Enums;
 
namespace ZenleLia.Pages
{
    /// <summary>
    /// ICFSheet.xaml 的交互逻辑
    /// </summary>
    public partial class ICFSheet : Page
    {
        #region member private field
        private Dictionary<string, double> dic = new Dictionary<string, double>();

        /// <summary>
        /// Holds only values that passed both the number pattern and the range check. An entry is
        /// added or overwritten on each valid focus loss and removed when the field is cleared.
        /// Submit builds its item lists from this dictionary, and an empty dictionary blocks
        /// submission.
        /// </summary>
        private Dictionary<ICFItemType, double> dicVoice = new Dictionary<ICFItemType, double>();
        /// <summary>
        /// Whole years, set by DatePicker_DateChange as the day difference divided by 365 with
        /// integer division. For example, 3650 days gives 10 and 3649 gives 9. It stays 0 until
        /// both dates are set, which makes CheckUserInformation fail.
        /// </summary>
        private int age;
        #endregion

        #region constructor
        public ICFSheet()
        {
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// 日历控件，生育日期与评估日期出错事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DatePicker_DateValidationError(object sender, DatePickerDateValidationErrorEventArgs e)
        {
            // Replaces text that cannot be parsed as a date with today's date, so neither picker
            // keeps invalid text.
            DatePicker datePicker = sender as DatePicker;
            datePicker.Text = DateTime.Today.ToShortDateString();
        }
        public static event JumpToResult JumpToResult;
        /// <summary>
        /// 事件：日历控件选择日期，当前日期与今日对比。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DatePicker_DateChange(object sender, SelectionChangedEventArgs e)
        {
            // Blank text or a date later than now is reset to today, so neither date can lie in
            // the future. The text is parsed with Convert.ToDateTime using the current culture.
            if (string.IsNullOrWhiteSpace((sender as DatePicker).Text) || Convert.ToDateTime((sender as DatePicker).Text) > DateTime.Now)
                (sender as DatePicker).Text = DateTime.Today.ToShortDateString();

            // Age is recomputed only when both pickers hold text. In that case both SelectedDate
            // values are read through .Value.
            if (!string.IsNullOrWhiteSpace(btn_Birthday.Text) && !string.IsNullOrWhiteSpace(btn_ValuationDate.Text))
            {
                // Integer division truncates, so 1500 days gives 4. If the evaluation date is
                // before the birthday, the day count is negative and so is the age.
                age = (btn_ValuationDate.SelectedDate.Value.Date - btn_Birthday.SelectedDate.Value.Date).Days / 365;

                // The warning appears for ages below 4 or above 50. It does not block input
                // itself; CheckUserInformation decides that, using its own bounds of 3 to 50.
                if (age < 4 || age > 50)
                    lb_Warnning.Visibility = Visibility.Visible;
                else
                    lb_Warnning.Visibility = Visibility.Hidden;
            }
        }
        
        /// <summary>
        /// 输入框。失去焦点事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxLostFoucs(object sender, RoutedEventArgs e)
        {
            // This one handler is shared by all eleven measurement boxes. It relies on the names
            // having the form "tb_<Item>": the part after the underscore selects the range check,
            // and the full name selects the enum key.
            TextBox tb = sender as TextBox;
            // Accepts an optional sign, digits, and an optional fraction. For example, "12.5" and
            // "-3" pass, while ".5", "12." and "1e3" fail and are cleared below.
            Regex reg = new Regex("^(\\-|\\+)?\\d+(\\.\\d+)?$");  //正则表达式判断输入框中输入的是小数与int
            // The user check comes first, so while the name is blank or the age is outside 3 to
            // 50, every entry is cleared.
            if (CheckUserInformation() && reg.IsMatch(tb.Text))
            {
                // The range check also writes the field's error label. When it fails, the text
                // stays for the user to correct, and any value stored earlier for this item stays
                // in dicVoice. IsInputValueValid still blocks submit while both the text and the
                // label are non-empty.
                if (IsInputValidity(tb.Name.Split('_')[1]))
                {
                    // Updating or inserting keeps at most one value per item.
                    if (dicVoice.ContainsKey(GetEnumByTextBoxName(tb.Name)))
                        dicVoice[GetEnumByTextBoxName(tb.Name)] = Convert.ToDouble(tb.Text);
                    else
                        dicVoice.Add(GetEnumByTextBoxName(tb.Name), Convert.ToDouble(tb.Text));
                }
            }
            else
            {
                // Reached when the text is not a plain number or the user data is incomplete.
                tb.Text = "";
                // Rechecked with the now-empty text only to refresh the label. With missing user
                // data it shows the fill-in message. Otherwise it shows the range message, because
                // parsing "" throws and the helpers return false. The return value is ignored.
                IsInputValidity(tb.Name.Split('_')[1]);
                // Removes any earlier value, so a cleared field never reaches the report.
                if (dicVoice.ContainsKey(GetEnumByTextBoxName(tb.Name)))
                    dicVoice.Remove(GetEnumByTextBoxName(tb.Name));
            }
        }

        #region button Event
        /// <summary>
        /// 事件：确认按钮被点击。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            // There are three gates, evaluated left to right: valid user data, at least one stored
            // value, and no field left with both text and an error message.
            if (CheckUserInformation() && dicVoice.Count != 0 && IsInputValueValid())
            {
                // Age is recomputed from the pickers with the same 365-day formula as the age
                // field. Sex is female only when rb_Female is checked; any other state becomes
                // male.
                ScalerInfo info = new ScalerInfo
                {
                    Sex = rb_Female.IsChecked == true ? ICFSex.female : ICFSex.male,
                    Age = (btn_ValuationDate.SelectedDate.Value.Date - btn_Birthday.SelectedDate.Value.Date).Days / 365,
                    ProjectList = GetProjectList()
                };

                ScalerService service = new ScalerService();

                // The report is stored in the shared static before the event is raised, so
                // handlers of JumpToResult can read it from there.
                ProgramConstant.scalerInfo = service.BuildICFReport(info);

                JumpToResult();
            }
        }
        #endregion

        #region label event
        /// <summary>
        /// 事件：点击Label，将指针移动到对应TextBox。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lb_Voice_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Each label name maps to the text box with the same suffix, and unknown names are
            // ignored. A new measurement also needs cases in IsInputValidity, GetEnumByTextBoxName
            // and IsInputValueValid, plus one of the category filters.
            switch ((sender as Label).Name)
            {
                case "lb_VoiceMPT":
                    tb_VoiceMPT.Focus();
                    break;
                case "lb_VoiceMCA":
                    tb_VoiceMCA.Focus();
                    break;
                case "lb_VoiceF0":
                    tb_VoiceF0.Focus();
                    break;
                case "lb_VoiceFFV":
                    tb_VoiceFFV.Focus();
                    break;
                case "lb_VoiceVCCR":
                    tb_VoiceVCCR.Focus();
                    break;
                case "lb_VoiceCQP":
                    tb_VoiceCQP.Focus();
                    break;
                case "lb_VoiceOAF":
                    tb_VoiceOAF.Focus();
                    break;
                case "lb_VoicePFM":
                    tb_VoicePFM.Focus();
                    break;
                case "lb_VoiceJitter":
                    tb_VoiceJitter.Focus();
                    break;
                case "lb_VoiceShimmer":
                    tb_VoiceShimmer.Focus();
                    break;
                case "lb_VoiceNNE":
                    tb_VoiceNNE.Focus();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Common method
        /// <summary>
        /// 检查用户信息
        /// </summary>
        /// <returns></returns>
        private bool CheckUserInformation()
        {
            // The name must not be blank, and the age must lie in 3 to 50 inclusive. Age is 0
            // until both dates are set, so this fails before then.
            if (!string.IsNullOrWhiteSpace(tb_Name.Text) && 3 <= age && age <= 50)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 判断输入是否有效
        /// </summary>
        /// <returns></returns>
        private bool IsInputValidity(string textBoxName)
        {
            // The key is the control name without the "tb_" prefix. Each case reads its own text
            // box directly and writes its own label, and an empty label means valid, which
            // IsInputValueValid relies on. The message tells missing user data apart from an
            // out-of-range value.
            switch (textBoxName)
            {
                case "VoiceMPT":
                    // IsInputGreater is inclusive, so 0.3 itself passes.
                    if (IsInputGreater(tb_VoiceMPT.Text, 0.3))
                    {
                        lb_VoiceMPT.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceMPT.Content = "Please fill in the user information";
                        else
                            lb_VoiceMPT.Content = "The valid data range should be greater than 0.3";
                        return false;
                    }
                case "VoiceMCA":
                    if (IsInputGreater(tb_VoiceMCA.Text, 0.3))
                    {
                        lb_VoiceMCA.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceMCA.Content = "Please fill in the user information";
                        else
                            lb_VoiceMCA.Content = "The valid data range should be greater than 0.3";
                        return false;
                    }

                case "VoiceF0":
                    // Both bounds come from age and sex. For example, a 12-year-old male gets
                    // [150,350] and a 15-year-old female gets [150,350].
                    if (IsInputIn(tb_VoiceF0.Text, GetMinVoiceF0(), GetMaxVoiceF0()))
                    {
                        lb_VoiceF0.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceF0.Content = "Please fill in the user information";
                        else
                            lb_VoiceF0.Content = string.Format("The valid data range should be[{0},{1}]", GetMinVoiceF0(), GetMaxVoiceF0());
                        return false;
                    }

                case "VoiceFFV":
                    // Both ends are inclusive, so 12 passes and 12.01 fails.
                    if (IsInputIn(tb_VoiceFFV.Text, 0, 12))
                    {
                        lb_VoiceFFV.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceFFV.Content = "Please fill in the user information";
                        else
                            lb_VoiceFFV.Content = "The valid data range should be[0,12]";
                        return false;
                    }

                case "VoiceVCCR":
                    if (IsInputIn(tb_VoiceVCCR.Text, 0, 100))
                    {
                        lb_VoiceVCCR.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceVCCR.Content = "Please fill in the user information";
                        else
                            lb_VoiceVCCR.Content = "The valid data range should be[0,100]";
                        return false;
                    }

                case "VoiceCQP":
                    if (IsInputIn(tb_VoiceCQP.Text, 0, 20))
                    {
                        lb_VoiceCQP.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceCQP.Content = "Please fill in the user information";
                        else
                            lb_VoiceCQP.Content = "The valid data range should be[0,20]";
                        return false;
                    }


                case "VoiceOAF":
                    // The upper bound depends on age and sex. For example, a 5-year-old female
                    // gets [0,2322] and a 4-year-old male gets [0,1453].
                    if (IsInputIn(tb_VoiceOAF.Text, 0, GetMaxVoiceOAF()))
                    {
                        lb_VoiceOAF.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceOAF.Content = "Please fill in the user information";
                        else
                            lb_VoiceOAF.Content = string.Format("The valid data range should be [0,{0}]", GetMaxVoiceOAF());
                        return false;
                    }

                case "VoicePFM":
                    // The lower bound is inclusive. For example, a 4-year-old male needs at least
                    // 2499, and any age from 7 upward needs at least 1534.
                    if (IsInputGreater(tb_VoicePFM.Text, GetMinVoicePFM()))
                    {
                        lb_VoicePFM.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoicePFM.Content = "Please fill in the user information";
                        else
                            lb_VoicePFM.Content = string.Format("The valid data range should be greater than {0}", GetMinVoicePFM());
                        return false;
                    }


                case "VoiceJitter":
                    // Any value up to and including 20 passes, negative values too.
                    if (IsInputLess(tb_VoiceJitter.Text, 20))
                    {
                        lb_VoiceJitter.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceJitter.Content = "Please fill in the user information";
                        else
                            lb_VoiceJitter.Content = "The valid data range should be less than 20";
                        return false;
                    }

                case "VoiceShimmer":
                    if (IsInputLess(tb_VoiceShimmer.Text, 30))
                    {
                        lb_VoiceShimmer.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceShimmer.Content = "Please fill in the user information";
                        else
                            lb_VoiceShimmer.Content = "The valid data range should be less than 30";
                        return false;
                    }

                case "VoiceNNE":
                    // Only zero or negative values pass.
                    if (IsInputLess(tb_VoiceNNE.Text, 0))
                    {
                        lb_VoiceNNE.Content = "";
                        return true;
                    }
                    else
                    {
                        if (!CheckUserInformation())
                            lb_VoiceNNE.Content = "Please fill in the user information";
                        else
                            lb_VoiceNNE.Content = "The valid data range should be less than 0";
                        return false;
                    }

                // Unrecognised names count as valid and change no label.
                default:
                    return true;
            }
        }

        /// <summary>
        /// 输入大于origin时返回ture
        /// </summary>
        /// <param name="input"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        private bool IsInputGreater(string input, double origin)
        {
            try
            {
                // Empty or unparseable text throws here and the catch turns it into false, so
                // blank fields never pass.
                double temp = Convert.ToDouble(input);
                // The boundary counts as passing: with origin 0.3, an input of 0.3 returns true.
                if (temp >= origin)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 输入在min与max（闭区间）中时返回ture
        /// </summary>
        /// <param name="input"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        private bool IsInputIn(string input, int min, int max)
        {
            try
            {
                // Parsing failures are caught below and return false, the same as in
                // IsInputGreater.
                double temp = Convert.ToDouble(input);
                // Both bounds are inclusive. The int bounds are compared against a double, so with
                // [0,20], 20.0 passes and 20.5 fails.
                if (temp >= min && temp <= max)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 输入小于origin时返回ture
        /// </summary>
        /// <param name="input"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        private bool IsInputLess(string input, double origin)
        {
            try
            {
                double temp = Convert.ToDouble(input);
                // The boundary counts as passing: with origin 20, an input of 20 returns true.
                if (temp <= origin)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gives the F0 lower bound by age and sex. Ages 4 to 10 get 200 for both sexes, 11 to 13
        /// depend on sex, and 14 and over get 150 for females or 70 for males.
        /// </summary>
        private int GetMinVoiceF0()
        {
            switch (age)
            {
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    return 200;
                case 11:
                    if (rb_Female.IsChecked.Value)
                        return 200;
                    else
                        return 150;
                case 12:
                    if (rb_Female.IsChecked.Value)
                        return 200;
                    else
                        return 150;
                case 13:
                    if (rb_Female.IsChecked.Value)
                        return 150;
                    else
                        return 130;
                default:
                    // The default branch is reached for ages below 4 and above 13. Below 4,
                    // including the unset age of 0, the lower bound is 0.
                    if (age < 14)
                        return 0;
                    if (rb_Female.IsChecked.Value)
                        return 150;
                    else
                        return 70;
            }
        }

        /// <summary>
        /// Gives the F0 upper bound by age and sex. For example, age 8 gives [200,550], age 14 male
        /// gives [70,300], and age 20 female gives [150,350].
        /// </summary>
        private int GetMaxVoiceF0()
        {
            switch (age)
            {
                case 11:
                    if (rb_Female.IsChecked.Value)
                        return 550;
                    else
                        return 350;
                case 12:
                    if (rb_Female.IsChecked.Value)
                        return 550;
                    else
                        return 350;
                case 13:
                    if (rb_Female.IsChecked.Value)
                        return 400;
                    else
                        return 350;
                case 14:
                    if (rb_Female.IsChecked.Value)
                        return 400;
                    else
                        return 300;
                default:
                    // The default branch covers ages below 11 and above 14. Every age under 11
                    // gets 550 regardless of sex.
                    if (age < 14)
                        return 550;
                    if (rb_Female.IsChecked.Value)
                        return 350;
                    else
                        return 300;
            }
        }

        /// <summary>
        /// Gives the OAF upper bound. Ages 4 to 7 depend on sex; every other age, including 3 and
        /// anything from 8 up, gets 1534.
        /// </summary>
        private int GetMaxVoiceOAF()
        {
            switch (age)
            {
                case 4:
                    if (rb_Female.IsChecked.Value)
                        return 1571;
                    else
                        return 1453;
                case 5:
                    if (rb_Female.IsChecked.Value)
                        return 2322;
                    else
                        return 1599;
                case 6:
                    if (rb_Female.IsChecked.Value)
                        return 11349;
                    else
                        return 1093;
                case 7:
                    if (rb_Female.IsChecked.Value)
                        return 200;
                    else
                        return 150;
                default:
                    return 1534;
            }
        }

        /// <summary>
        /// Gives the PFM lower bound. Ages 4 to 6 depend on sex; every other age gets 1534.
        /// </summary>
        private int GetMinVoicePFM()
        {
            switch (age)
            {
                case 4:
                    if (rb_Female.IsChecked.Value)
                        return 2708;
                    else
                        return 2499;
                case 5:
                    if (rb_Female.IsChecked.Value)
                        return 2688;
                    else
                        return 2413;
                case 6:
                    if (rb_Female.IsChecked.Value)
                        return 2743;
                    else
                        return 2517;
                default:
                    return 1534;
            }
        }


        /// <summary>
        /// 根据输入的值得到项目列表
        /// </summary>
        /// <returns></returns>
        private List<ProjectInfo> GetProjectList()
        {
            // The report input always holds exactly one project, of type SpeechVoice, whose
            // categories come from the stored values.
            ProjectInfo project = new ProjectInfo
            {
                Type = ICFProjectType.SpeechVoice,
                CategoryList = GetCategoryList()
            };

            List<ProjectInfo> projectList = new List<ProjectInfo>();
            projectList.Add(project);

            return projectList;

        }

        /// <summary>
        /// 根据输入的值得到分类列表
        /// </summary>
        /// <returns></returns>
        private List<CategoryInfo> GetCategoryList()
        {
            // A category is added only when it has at least one stored item, so the list holds
            // zero, one or two entries. The Have checks and the Get filters use the same key sets,
            // so an added category is never empty.
            List<CategoryInfo> categoryList = new List<CategoryInfo>();
            if (HaveVoiceProduced())
            {
                CategoryInfo categoryVoiceProduced = new CategoryInfo
                {
                    Type = ICFCategory.VoiceProduced,
                    ItemList = GetVoiceProduced()
                };
                categoryList.Add(categoryVoiceProduced);
            }
            if (HaveVoiceQuality())
            {
                CategoryInfo categoryVoiceQuality = new CategoryInfo
                {
                    Type = ICFCategory.VoiceQuality,
                    ItemList = GetVoiceQuality()
                };
                categoryList.Add(categoryVoiceQuality);
            }
            return categoryList;
        }

        /// <summary>
        /// 得到有效的发声输入
        /// </summary>
        /// <returns></returns>
        private List<ItemInfo> GetVoiceProduced()
        {
            List<ItemInfo> itemList = new List<ItemInfo>();

            // Items follow the dictionary's enumeration order, not the layout of the form.
            foreach (var item in dicVoice)
            {
                // These six voice-production items match the keys checked in HaveVoiceProduced.
                if (item.Key == ICFItemType.VoiceMPT || item.Key == ICFItemType.VoiceMCA || item.Key == ICFItemType.VoiceF0 || item.Key == ICFItemType.VoiceFFV || item.Key == ICFItemType.VoiceVCCR || item.Key == ICFItemType.VoiceCQP)
                {
                    itemList.Add(new ItemInfo { Type = item.Key, InputValue = item.Value });
                }
            }
            return itemList;
        }

        /// <summary>
        /// 得到有效的音质输入
        /// </summary>
        /// <returns></returns>
        private List<ItemInfo> GetVoiceQuality()
        {
            List<ItemInfo> itemList = new List<ItemInfo>();

            foreach (var item in dicVoice)
            {
                // These five voice-quality items match the keys checked in HaveVoiceQuality.
                // Together with the production filter, they cover all eleven text boxes.
                if (item.Key == ICFItemType.VoiceJitter || item.Key == ICFItemType.VoiceShimmer || item.Key == ICFItemType.VoiceNNE || item.Key == ICFItemType.VoiceOAF || item.Key == ICFItemType.VoicePFM)
                {
                    itemList.Add(new ItemInfo { Type = item.Key, InputValue = item.Value });
                }
            }
            return itemList;
        }

        /// <summary>
        /// 根据TextBox.Name获取Enum
        /// </summary>
        /// <param name="textBoxName"></param>
        /// <returns></returns>
        private ICFItemType GetEnumByTextBoxName(string textBoxName)
        {
            // Takes the full control name, including the "tb_" prefix. Any other name maps to
            // VoiceLNF, which neither category filter selects, so such a value would be stored but
            // never reported.
            switch (textBoxName)
            {
                case "tb_VoiceMPT":
                    return ICFItemType.VoiceMPT;
                case "tb_VoiceMCA":
                    return ICFItemType.VoiceMCA;
                case "tb_VoiceF0":
                    return ICFItemType.VoiceF0;
                case "tb_VoiceFFV":
                    return ICFItemType.VoiceFFV;
                case "tb_VoiceVCCR":
                    return ICFItemType.VoiceVCCR;
                case "tb_VoiceCQP":
                    return ICFItemType.VoiceCQP;
                case "tb_VoiceOAF":
                    return ICFItemType.VoiceOAF;
                case "tb_VoicePFM":
                    return ICFItemType.VoicePFM;
                case "tb_VoiceJitter":
                    return ICFItemType.VoiceJitter;
                case "tb_VoiceShimmer":
                    return ICFItemType.VoiceShimmer;
                case "tb_VoiceNNE":
                    return ICFItemType.VoiceNNE;
                default:
                    return ICFItemType.VoiceLNF;
            }
        }

        /// <summary>
        /// 判断是否有发声输入
        /// </summary>
        /// <returns></returns>
        private bool HaveVoiceProduced()
        {
            // Must list the same six keys as the filter in GetVoiceProduced.
            if (dicVoice.ContainsKey(ICFItemType.VoiceMPT) || dicVoice.ContainsKey(ICFItemType.VoiceMCA) || dicVoice.ContainsKey(ICFItemType.VoiceF0) || dicVoice.ContainsKey(ICFItemType.VoiceFFV) || dicVoice.ContainsKey(ICFItemType.VoiceVCCR) || dicVoice.ContainsKey(ICFItemType.VoiceCQP))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 判断是否有音质输入
        /// </summary>
        /// <returns></returns>
        private bool HaveVoiceQuality()
        {
            // Must list the same five keys as the filter in GetVoiceQuality.
            if (dicVoice.ContainsKey(ICFItemType.VoiceJitter) || dicVoice.ContainsKey(ICFItemType.VoiceShimmer) || dicVoice.ContainsKey(ICFItemType.VoiceNNE) || dicVoice.ContainsKey(ICFItemType.VoiceOAF) || dicVoice.ContainsKey(ICFItemType.VoicePFM))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 检查输入是否全部可用
        /// </summary>
        /// <returns></returns>
        private bool IsInputValueValid()
        {
            // Each of the eleven clauses passes when its box is empty or its label is empty. One
            // field with both text and a message fails the whole check; for example, F0 "500" for
            // a 15-year-old male leaves the range message showing, so submit does nothing.
            if ((string.IsNullOrWhiteSpace(tb_VoiceCQP.Text) || string.IsNullOrWhiteSpace(lb_VoiceCQP.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceF0.Text) || string.IsNullOrWhiteSpace(lb_VoiceF0.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceFFV.Text) || string.IsNullOrWhiteSpace(lb_VoiceFFV.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceJitter.Text) || string.IsNullOrWhiteSpace(lb_VoiceJitter.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceMCA.Text) || string.IsNullOrWhiteSpace(lb_VoiceMCA.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceMPT.Text) || string.IsNullOrWhiteSpace(lb_VoiceMPT.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceNNE.Text) || string.IsNullOrWhiteSpace(lb_VoiceNNE.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceOAF.Text) || string.IsNullOrWhiteSpace(lb_VoiceOAF.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoicePFM.Text) || string.IsNullOrWhiteSpace(lb_VoicePFM.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceShimmer.Text) || string.IsNullOrWhiteSpace(lb_VoiceShimmer.Content.ToString())) &&
                (string.IsNullOrWhiteSpace(tb_VoiceVCCR.Text) || string.IsNullOrWhiteSpace(lb_VoiceVCCR.Content.ToString())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
