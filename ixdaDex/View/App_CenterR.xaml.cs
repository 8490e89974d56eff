/*
 * Wires the main panel to the shared application project when it first loads. It sets the data
 * context, fills each analysis tab with choice items that a core object builds for the current
 * game type group, sets the default chart on the bet plan tab, and then marks the main window as
 * rendered.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.View
{
    /// <summary>
    /// 主逻辑界面
    /// </summary>
    public partial class MainPanel : UserControl
    {
        public MainPanel()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainPanel_Loaded);
        }

        void MainPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing here makes this setup run only on the first Loaded, even if the
            // control is unloaded and loaded again.
            this.Loaded -= new RoutedEventHandler(MainPanel_Loaded);
            this.DataContext = kwBasemo.App.AppCoreProject;

            LoadAnalyItem();//加载各选项卡分析参数
            PlanBet.SetDefaultChart();

            kwBasemo.App.AppCoreProject.MainWindowIsRendered = true;
        }

        /// <summary>
        /// 加载参项卡照树
        /// </summary>
        private void LoadAnalyItem()
        {
            kwCore.ICore core = new kwCore.CoreMeth();

            //方案投注
            this.PlanBet.SetChoiceItemList(core.GetChoiceItemList(kwBasemo.App.AppCoreProject.GameTypeGroup));

            //方案检测
            this.ViewPlanTest.SetChoiceItemList(core.GetChoiceItemPlanTest(kwBasemo.App.AppCoreProject.GameTypeGroup));

            //全景
            this.ViewAllSee.SetChoiceItemList(core.GetChoiceItemChart(kwBasemo.App.AppCoreProject.GameTypeGroup));

            //走势图表
            this.ViewIndexTrend.SetChoiceItemList(core.GetChoiceItemIndexTrend(kwBasemo.App.AppCoreProject.GameTypeGroup));

            //当红指标
            this.ViewIndexSum.SetChoiceItemList(core.GetChoiceItemIndexSum(kwBasemo.App.AppCoreProject.GameTypeGroup));

            //冷热分析
            List<kwBasety.Structs.ListViewChoiceItem> positionList = core.GetChoiceItemPosition(kwBasemo.App.AppCoreProject.GameTypeGroup);
            // The cold/heat tab and the missing-data tab are handed the same list object, built
            // once from the position choices.
            this.ViewColdHeat.SetChoiceItemList(positionList);

            //遗漏数据
            this.ViewMissing.SetChoiceItemList(positionList);
        }
    }
}
