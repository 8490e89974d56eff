/*
 * Displays the combined index trend as a line chart that is paged 50 points at a time. StartAnaly
 * runs the analysis, stores the result in _analyResult, pads it to a whole number of pages and
 * sets the pager's range and selected page. The page handler then creates the chart on its first
 * call with page 1 or higher. It copies the chosen 50-item slice into _chartBindData, which is the
 * series' data source. SetChoiceItemList must run first, because it creates that collection and
 * wires the list, pager, menu and data events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using kwBasemo;
using kwBasemo.ClassTypes;
using Visifire.Charts;
using kwBasety.Enums;
using kwBasety.Structs;
using kwControl.Controls;
using kwCosee;
using System.Threading;

namespace ixdaDex.ViewCharts
{
    /// <summary>
    /// 综合指标趋势图
    /// </summary>
    public partial class IndexTrend : UserControl
    {
        #region 数据集声明

        /// <summary>
        /// 图形数据集
        /// </summary>
        private Visifire.Charts.Chart _chart = null;

        /// <summary>
        /// 分析结果
        /// </summary>
        private SChartAnalyResult _analyResult;

        /// <summary>
        /// 图表显示数据
        /// </summary>
        private ObservableCollection<SChartResultData> _chartBindData = null;
        #endregion

        #region 控件初始化

        /// <summary>
        /// 构造函数
        /// </summary>
        public IndexTrend()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置列表数据
        /// </summary>
        internal void SetChoiceItemList(List<ListViewChoiceItem> choiceItems)
        {
            // The page handler clears and fills this collection, so it has to exist before any
            // page change arrives.
            _chartBindData = new ObservableCollection<SChartResultData>();

            this.CT_ListViewGroup.ItemsSource = choiceItems;
            this.CT_ListViewGroup.SelectionChanged += new SelectionChangedEventHandler(CT_ListViewGroup_SelectionChanged);
            this.DP_DataPager.DataPageChangle += new RoutedEventHandler(DP_DataPager_DataPageChangle);

            App.IndexTrendProject.DataChangle += new MenuIndexTrend.DataChangleHandler(IndexTrendProject_DataChangle);
            App.AppCoreProject.LotteryDatacChangedEvent += new EventHandler(AppCoreProject_LotteryDatacChanged);
            MainHelper.FirstReadMainImg(this.BT_AdvImg, GlobalConst.MainChartAdvID);
        }
        #endregion

        void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e)
        {
            // Nothing is redrawn on data reloads until the page handler has created the chart.
            if (_chart == null) { return; }
            StartAnaly();
            Thread.Sleep(100);
        }

        /// <summary>
        /// 综合指标趋势项目数据发生变化
        /// </summary>
        void IndexTrendProject_DataChangle(EMenuIndexTrendEvent changleItem, MenuIndexTrend source)
        {
            if (_chart == null) { return; }

            // The trend is always drawn as a line, so there is no shape case. Count changes rerun
            // the analysis, and display settings go straight to the chart.
            switch (changleItem)
            {
                case EMenuIndexTrendEvent.DataCount: StartAnaly(); break;
                case EMenuIndexTrendEvent.ShowCount: StartAnaly(); break;
                case EMenuIndexTrendEvent.ChartTheme: _chart.Theme = source.ChartTheme; break;
                case EMenuIndexTrendEvent.View3D: _chart.View3D = source.View3D; break;
                case EMenuIndexTrendEvent.DisDataIndex: _chart.Series[0].LabelEnabled = source.DisDataIndex; break;
            }
        }
        #region 事件处理

        /// <summary>
        /// 列表选择数据发生变化
        /// </summary>
        private void CT_ListViewGroup_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.CT_ListViewGroup.SelectedItem != null)
            {
                App.IndexTrendProject.AnalyPositionItem = (ListViewChoiceItem)this.CT_ListViewGroup.SelectedItem;
                this.StartAnaly();
            }
        }
        #endregion

        /// <summary>
        /// 启动界面分析
        /// </summary>
        private void StartAnaly()
        {
            ICosee coseeMeth = new CoseeMeth();

            // The result is kept in a field because the page handler reads it later to slice out
            // each page.
            _analyResult = coseeMeth.AnalyIndexTrend(App.AppCoreProject.GameTypeGroup);

            if (string.IsNullOrEmpty(_analyResult.Error))
            {
                #region 产生分页数据,数据为空,数据分页控件为空

                // With no data, the pager range and selection are set to 0 and StartAnaly returns.
                // The chart keeps whatever it showed before.
                if (_analyResult.ResultData == null || _analyResult.ResultData.Count == 0)
                {
                    DP_DataPager.MinDataPage = 0;
                    DP_DataPager.MaxDataPage = 0;
                    DP_DataPager.SelectPage = 0;
                    return;
                }

                DP_DataPager.MinDataPage = 1;

                //计算数据分页
                int pageCount = _analyResult.ResultData.Count / 50;
                pageCount = _analyResult.ResultData.Count % 50 > 0 ? pageCount + 1 : pageCount;
                DP_DataPager.MaxDataPage = pageCount;

                //确定元素个数是50倍数
                for (int i = _analyResult.ResultData.Count; i < pageCount * 50; i++)
                {
                    _analyResult.ResultData.Insert(0, new SChartResultData());
                }

                // Selecting the last page makes the newest data the page shown by default.
                DP_DataPager.SelectPage = pageCount;
                #endregion
            }
        }

        /// <summary>
        /// 数据分页
        /// </summary>
        private void DP_DataPager_DataPageChangle(object sender, RoutedEventArgs e)
        {
            // The pager passes the chosen page number as the sender, boxed as an int.
            var currPage = (int)sender;

            // The chart is only created for a real page (1 or higher), never for the empty pager
            // state of 0.
            if (_chart == null && currPage >= 1)
            {
                #region 默认参数

                _chart = new Chart();
                _chart.Focusable = false;
                _chart.AnimationEnabled = true;
                _chart.AnimatedUpdate = true;
                _chart.IndicatorEnabled = false;
                _chart.ToolBarEnabled = false;
                _chart.ZoomingEnabled = false;
                _chart.Padding = new Thickness(20);
                _chart.BorderThickness = new Thickness(0);
                _chart.ScrollingEnabled = false;

                Axis axisX = new Axis();
                axisX.ScrollBarOffset = 1;
                // X labels are tilted by -45 degrees.
                axisX.AxisLabels = new AxisLabels() { Angle = -45 };
                _chart.AxesX.Add(axisX); 

                _chart.Theme = App.IndexTrendProject.ChartTheme;
                _chart.View3D = App.IndexTrendProject.View3D;
                _chart.Titles.Add(new Title());

                DataSeries dataSeries = new DataSeries();
                dataSeries.MarkerSize = 12;    //标记尺寸
                dataSeries.LineThickness = 2;   //线條寬度

                #region 记录集绑定

                // Marker type, marker colour and legend text are read from properties of the same
                // names on each bound SChartResultData item.
                dataSeries.DataMappings.Add(new DataMapping() { MemberName = "MarkerType", Path = "MarkerType" });
                dataSeries.DataMappings.Add(new DataMapping() { MemberName = "MarkerColor", Path = "MarkerColor" });
                dataSeries.DataMappings.Add(new DataMapping() { MemberName = "LegendText", Path = "LegendText" });
                #endregion

                // Binding to the observable collection lets each page change replace the plotted
                // points without rebuilding the chart or its series.
                dataSeries.DataSource = _chartBindData;
                dataSeries.LabelEnabled = App.IndexTrendProject.DisDataIndex;
                dataSeries.RenderAs = RenderAs.Line;

                _chart.Series.Add(dataSeries);

                this.GD_ChartRoot.Child = _chart;
                // The pager is made visible only after the chart exists.
                this.DP_DataPager.Visibility = Visibility.Visible;

                #endregion
            }

            #region 更新图表数据源

            if (_chart != null)
            {
                _chart.Titles[0].Text = _analyResult.Title;
            }

            // The previous page's points are removed before the new slice is added.
            _chartBindData.Clear();

            if (_analyResult.ResultData != null && _analyResult.ResultData.Count >= 1)
            {
                // The slice starts at (page - 1) * 50. For example, page 3 copies items 100 to
                // 149, and the break below stops at 50 items.
                for (int i = currPage * 50 - 50; i < _analyResult.ResultData.Count; i++)
                {
                    if (_chartBindData.Count >= 50) { break; }
                    _chartBindData.Add(_analyResult.ResultData[i]);
                }
            }
            #endregion
        }
    }
}
