/*
 * Shows one assessment result as a set of indicator panels. The constructor collapses every
 * StackPanel in the two grids. On load, the code walks the categories of the first project in
 * ProgramConstant.scalerInfo. Each category reveals a section title chosen by its type. Each item
 * in a category is routed through LoadPageData to its own label, text block and panel, which is
 * then made visible. Indicators with no matching item stay collapsed, so the page only lists what
 * the result contains.
 */
using System;
using ZenleLia.Enums;
using ZenleLia.Model;
using ZenleLia.Helper;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenleLia.Pages
{
    /// <summary>
    /// ICFResult.xaml 的交互逻辑
    /// </summary>
    public partial class ICFResult : Page
    {
        public ICFResult()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because the grids and panels only exist once
            // the XAML has loaded.
            SetStackPanelCollapsed();
        }

        /// <summary>
        /// 设置所有stackpanel不可见
        /// </summary>
        private void SetStackPanelCollapsed()
        {
            //上边的指标
            for (int i = 0; i < grid_up.Children.Count; i++)
            {
                // The match is on the exact type name "StackPanel", so subclasses and other
                // children such as the section titles keep their XAML visibility.
                if (grid_up.Children[i].GetType().Name == "StackPanel")
                    ((StackPanel)grid_up.Children[i]).Visibility = Visibility.Collapsed;
            }
            //下边的指标
            for (int i = 0; i < grid_down.Children.Count; i++)
            {
                if (grid_down.Children[i].GetType().Name == "StackPanel")
                    ((StackPanel)grid_down.Children[i]).Visibility = Visibility.Collapsed;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // First() throws if ProjectList is empty. Only the first project is ever shown. An
            // empty category list leaves every panel and title hidden.
            if (ProgramConstant.scalerInfo.ProjectList.First().CategoryList.Count > 0)
            {
                ProgramConstant.scalerInfo.ProjectList.First().CategoryList.ForEach(Category =>
                {
                    // Every category whose type is not VoiceProduced shows the quality title. Two
                    // categories of different types can therefore show both titles.
                    if (Category.Type == ICFCategory.VoiceProduced)
                        lb_VoiceProductTitle.Visibility = Visibility.Visible;
                    else
                        lb_VoiceQualityTitle.Visibility = Visibility.Visible;
                    Category.ItemList.ForEach(item =>
                    {
                        LoadPageData(item);
                    });
                });
            }
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        /// <param name="item"></param>
        private void LoadPageData(ItemInfo item)
        {
            // An item type with no case here is ignored, and its panel stays collapsed.
            switch (item.Type)
            {
                case ICFItemType.VoiceMPT:

                    // The level is appended to the label's existing content rather than replacing
                    // it. A caption "MPT: " with LevelDesc "Mild" and LevelNum 1 gives "MPT:
                    // Mild(1)". A second item of the same type would append again. The other cases
                    // below follow the same pattern for their own controls.
                    lb_VoiceMPT.Content = lb_VoiceMPT.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    // The two base descriptions are shown on separate lines, and this text
                    // replaces whatever was there before.
                    tb_VoiceMPT.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceMPT.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceF0:

                    lb_VoiceF0.Content = lb_VoiceF0.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceF0.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceF0.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceFFV:

                    lb_VoiceFFV.Content = lb_VoiceFFV.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceFFV.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceFFV.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceVCCR:
                    lb_VoiceVCCR.Content = lb_VoiceVCCR.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceVCCR.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceVCCR.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceOAF:

                    lb_VoiceOAF.Content = lb_VoiceOAF.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceOAF.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceOAF.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoicePFM:
                    lb_VoicePFM.Content = lb_VoicePFM.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoicePFM.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoicePFM.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceJitter:

                    lb_VoiceJitter.Content = lb_VoiceJitter.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceJitter.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceJitter.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceNNE:

                    lb_VoiceNNE.Content = lb_VoiceNNE.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceNNE.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceNNE.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceMCA:

                    lb_VoiceMCA.Content = lb_VoiceMCA.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceMCA.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceMCA.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceCQP:

                    lb_VoiceCQP.Content = lb_VoiceCQP.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceCQP.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceCQP.Visibility = Visibility.Visible;

                    break;
                case ICFItemType.VoiceShimmer:
                    lb_VoiceShimmer.Content = lb_VoiceShimmer.Content + item.LevelDesc + "(" + item.LevelNum + ")";
                    tb_VoiceShimmer.Text = item.BaseDescFirst + "\n" + item.BaseDescSecond;
                    sp_VoiceShimmer.Visibility = Visibility.Visible;

                    break;
            }
        }

        /// <summary>
        /// This does nothing when there is no earlier page in the navigation history.
        /// </summary>
        private void btn_Back_Click(object sender, RoutedEventArgs e)
        {
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
        }

    }
}
