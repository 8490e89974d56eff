/*
 * Displays a single summary chart for the combined index and rebuilds it whenever the list
 * selection, the shared lottery data or the summary menu settings change. SetChoiceItemList fills
 * the list and subscribes to these sources, so it must run before anything is shown. Picking a
 * list item stores it on App.IndexSumProject and calls StartAnaly. StartAnaly creates the chart on
 * its first successful run and afterwards replaces the title and series. Until that first run, the
 * external change handlers do nothing, because _chart is still null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using kwBasemo;
using kwBasety.Enums;
using kwBasety.Structs;
using kwControl.Controls;
using kwCosee;
using Visifire.Charts;

namespace ixdaDex.ViewCharts
{
    /// <summary>
    /// 综合指标汇总图表,用户控件
    /// </summary>
    public partial class IndexSum : UserControl
    {
        #region 数据集声明

        /// <summary>
        /// 图形数据集
        /// </summary>
        private Chart _chart = null;
        #endregion

        #region 控件初始化

        /// <summary>
        /// 构造函数
        /// </summary>
        public IndexSum()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置列表数据
        /// </summary>
        internal void SetChoiceItemList(List<ListViewChoiceItem> choiceItems)
        {
            // The list items become the only choices the user can pick, and selecting one is what
            // first creates the chart.
            this.CT_ListViewGroup.ItemsSource = choiceItems;
            this.CT_ListViewGroup.SelectionChanged += new SelectionChangedEventHandler(CT_ListViewGroup_SelectionChanged);

            // Both events come from shared App objects, so menu changes and data reloads made
            // elsewhere redraw this chart too.
            App.IndexSumProject.DataChangle += new MenuIndexSum.DataChangleHandler(IndexSumProject_DataChangle);
            App.AppCoreProject.LotteryDatacChangedEvent += new EventHandler(AppCoreProject_LotteryDatacChanged);
            MainHelper.FirstReadMainImg(this.BT_AdvImg, GlobalConst.MainChartAdvID);
        }
        #endregion

        void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e)
        {
            // Data reloads are ignored until a list selection has built the chart at least once.
            if (_chart == null) { return; }
            StartAnaly();
            Thread.Sleep(100);
        }

        /// <summary>
        /// 综合指标项目数据发生变化
        /// </summary>
        void IndexSumProject_DataChangle(EMenuColdHeatEvent changleItem, MenuIndexSum source)
        {
            if (_chart == null) { return; }

            // Count and reference-line changes need fresh data, so they rerun the analysis. Theme,
            // 3D and label changes are applied to the existing chart without reanalysis.
            switch (changleItem)
            {
                case EMenuColdHeatEvent.DataCount: StartAnaly(); break;
                case EMenuColdHeatEvent.ShowCount: StartAnaly(); break;
                case EMenuColdHeatEvent.RefLine: StartAnaly(); break;
                case EMenuColdHeatEvent.ChartShape:
                    // Series[0] is always the single series StartAnaly adds. StartAnaly then
                    // builds a new series and takes its shape from App.IndexSumProject.ChartShape
                    // again.
                    _chart.Series[0].RenderAs = GetChartRenderAs(source.ChartShape);
                    StartAnaly(); break;
                case EMenuColdHeatEvent.ChartTheme: _chart.Theme = source.ChartTheme; break;
                case EMenuColdHeatEvent.View3D: _chart.View3D = source.View3D; break;
                case EMenuColdHeatEvent.DisDataIndex: _chart.Series[0].LabelEnabled = source.DisDataIndex; break;
            }
        }
        #region 图形显示设置

        /// <summary>
        /// 返回图表样式
        /// </summary>
        private RenderAs GetChartRenderAs(int value)
        {
            // Maps the menu's shape index to a Visifire render type. For example, 1 gives Pie, and
            // any value outside 0 to 5 falls back to Column.
            switch (value)
            {
                case 0: return RenderAs.Column;
                case 1: return RenderAs.Pie;
                case 2: return RenderAs.QuickLine;
                case 3: return RenderAs.StackedArea;
                case 4: return RenderAs.Spline;
                case 5: return RenderAs.StepLine;
                default: return RenderAs.Column;
            }
        }
        #endregion

        #region 事件处理

        /// <summary>
        /// 列表选择数据发生变化
        /// </summary>
        private void CT_ListViewGroup_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.CT_ListViewGroup.SelectedItem != null)
            {
                // The selection is stored on the shared project object before the refresh runs.
                App.IndexSumProject.AnalyPositionItem = (ListViewChoiceItem)this.CT_ListViewGroup.SelectedItem;
                this.StartAnaly();
            }
        }
        #endregion

        /// <summary>
        /// 启动界面分析
        /// </summary>
        private void StartAnaly()
        {
            // A new analyzer is created for every refresh, and the result depends only on the
            // current App.AppCoreProject.GameTypeGroup.
            ICosee coseeMeth = new CoseeMeth();

            var chartAnalyResult = coseeMeth.AnalyIndexSum(App.AppCoreProject.GameTypeGroup);
            // If the analysis reports an error, the chart and its title keep showing the previous
            // result.
            if (string.IsNullOrEmpty(chartAnalyResult.Error))
            {
                var dataSeries = new DataSeries();
                dataSeries.LabelEnabled = App.IndexSumProject.DisDataIndex;
                dataSeries.RenderAs = GetChartRenderAs(App.IndexSumProject.ChartShape);

                for (int i = 0; i < chartAnalyResult.ResultData.Count; i++)
                {
                    var dataPoint = new DataPoint();
                    dataPoint.AxisXLabel = chartAnalyResult.ResultData[i].XLabel;
                    dataPoint.YValue = chartAnalyResult.ResultData[i].YValue;
                    // Pie slices have no X axis to carry the category, so their label joins
                    // XLabel, a space and YLabel, such as "A 12". Other shapes show only YLabel.
                    if (dataSeries.RenderAs == RenderAs.Pie)
                    { 
                        dataPoint.LabelText = chartAnalyResult.ResultData[i].XLabel + " " + chartAnalyResult.ResultData[i].YLabel;
                    }
                    else
                    {
                        dataPoint.LabelText = chartAnalyResult.ResultData[i].YLabel;
                    }
                    dataSeries.DataPoints.Add(dataPoint);
                }

                // The chart is configured once: animations on, with the toolbar, zooming,
                // scrolling and indicator turned off. Theme and 3D come from the shared project.
                if (_chart == null)
                {
                    _chart = new Chart();
                    _chart.Focusable = false;
                    _chart.AnimationEnabled = true;
                    _chart.AnimatedUpdate = true;
                    _chart.IndicatorEnabled = false;
                    _chart.ToolBarEnabled = false;
                    _chart.ZoomingEnabled = false;
                    _chart.ScrollingEnabled = false;
                    _chart.Padding = new Thickness(20);
                    _chart.BorderThickness = new Thickness(0);
                    _chart.Theme = App.IndexSumProject.ChartTheme;
                    _chart.View3D = App.IndexSumProject.View3D;
                    _chart.AxesX.Add(new Axis() { Title = "类型" });
                    _chart.AxesY.Add(new Axis() { Title = "汇总" });
                    _chart.Titles.Add(new Title() { Text = chartAnalyResult.Title });
                    _chart.Series.Add(dataSeries);

                    // The chart appears in GD_ChartRoot only after this first successful analysis.
                    this.GD_ChartRoot.Child = _chart;
                }
                else
                {
                    // Later refreshes replace Titles[0] and swap in the new series, so the chart
                    // always holds exactly one series.
                    _chart.Titles[0] = new Title() { Text = chartAnalyResult.Title };
                    _chart.Series.Clear();
                    _chart.Series.Add(dataSeries);
                }
            }
        }
    }
}
