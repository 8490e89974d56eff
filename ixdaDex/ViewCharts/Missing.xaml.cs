/*
 * Charts the result of a missing-value analysis for a user-chosen set of positions and writes a
 * text summary of the same data beside it. SetChoiceItemList fills the position list and hooks the
 * selection, menu-change and data-change events, and each of them funnels into StartAnaly.
 * StartAnaly runs the analysis for the current game type group, builds one data series, and either
 * creates the chart or swaps in a new title and series. The _chart field doubles as a flag: it
 * stays null until the first successful analysis, and until then the menu and data-change handlers
 * do nothing. Chart settings and chosen positions are read from shared state on
 * App.MissingProject.
 */
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.Structs;
using kwBasemo;
using kwBasemo.ClassTypes;
using kwControl;
using kwControl.Controls;
using kwCore;
using kwCosee;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Threading;
using Visifire.Charts;

namespace ixdaDex.ViewCharts
{
    public partial class Missing : UserControl
    {
        /// <summary>
        /// One entry per position offered in the list, bound as the list's items; the IsChoice
        /// flags are read back to decide which positions to analyse.
        /// </summary>
        private List<ListViewChoiceMultiple> _bindItem;
        private Chart _chart;

        public Missing()
        {
            InitializeComponent();
        }

        internal void SetChoiceItemList(List<ListViewChoiceItem> listItems)
        {
            // Copies only the names and starts every entry unchosen, so nothing is analysed until
            // the user picks a position.
            _bindItem = listItems.Select(a => new ListViewChoiceMultiple
            {
                IsChoice = false,
                Name = a.Name
            }).ToList();
            CT_ListViewGroup.ItemsSource = _bindItem;
            CT_ListViewGroup.SelectionChanged += new SelectionChangedEventHandler(CT_ListViewGroup_SelectionChanged);
            App.MissingProject.DataChangle += new MenuMissing.DataChangleHandler(MissingProject_DataChangle);
            App.AppCoreProject.LotteryDatacChangedEvent += new EventHandler(AppCoreProject_LotteryDatacChanged);
            MainHelper.FirstReadMainImg(BT_AdvImg, ConstString.States);
        }

        private void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e)
        {
            if (_chart != null)
            {
                StartAnaly();
                Thread.Sleep(100);
            }
        }

        private void MissingProject_DataChangle(EMenuColdHeatEvent changleItem, MenuMissing source)
        {
            // Ignores menu changes until a chart exists and positions have been chosen, since
            // there is nothing to redraw yet.
            if (_chart == null || App.MissingProject.AnalyPositionItems == null) return;
            switch (changleItem)
            {
                case EMenuColdHeatEvent.AnalyPosition:
                    StartAnaly();
                    break;
                case EMenuColdHeatEvent.AnalyType:
                    StartAnaly();
                    break;
                case EMenuColdHeatEvent.AnalyStat:
                    StartAnaly();
                    break;
                case EMenuColdHeatEvent.ChartShape:
                    // The data labels built in StartAnaly depend on the render mode, so a shape
                    // change rebuilds the series rather than only switching RenderAs.
                    _chart.Series[0].RenderAs = GetChartRenderAs(source.ChartShape);
                    StartAnaly();
                    break;
                // Theme, 3D and label visibility only change chart properties, so no new analysis
                // is run for them.
                case EMenuColdHeatEvent.ChartTheme:
                    _chart.Theme = source.ChartTheme;
                    break;
                case EMenuColdHeatEvent.View3D:
                    _chart.View3D = source.View3D;
                    break;
                case EMenuColdHeatEvent.DisDataIndex:
                    _chart.Series[0].LabelEnabled = source.DisDataIndex;
                    break;
            }
        }

        /// <summary>
        /// Maps the menu's shape index to a chart type; any index outside 0 to 5, for example 7,
        /// falls back to a column chart.
        /// </summary>
        private RenderAs GetChartRenderAs(int value)
        {
            switch (value)
            {
                case 0:
                    return RenderAs.Column;
                case 1:
                    return RenderAs.Line;
                case 2:
                    return RenderAs.Doughnut;
                case 3:
                    return RenderAs.Pie;
                case 4:
                    return RenderAs.RadarArea;
                case 5:
                    return RenderAs.RadarLine;
                default:
                    return RenderAs.Column;
            }
        }

        private void CT_ListViewGroup_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // If the selection leaves no position chosen, the previous positions and chart are
            // kept as they are.
            var analyPosition = _bindItem.Where(a => a.IsChoice).Select(a => a.Name).ToList();
            if (analyPosition.Count >= 1)
            {
                App.MissingProject.AnalyPositionItems = analyPosition;
                StartAnaly();
            }
        }

        private void StartAnaly()
        {
            var chartAnalyResult = new CoseeMeth().AnalyMissing(App.AppCoreProject.GameTypeGroup);
            // A non-empty Error means nothing on screen is updated, so the last good chart and
            // summary stay visible.
            if (string.IsNullOrEmpty(chartAnalyResult.Error))
            {
                var series = new DataSeries();
                //是否显示数据标签
                series.LabelEnabled = App.MissingProject.DisDataIndex;
                //图表形式
                series.RenderAs = GetChartRenderAs(App.MissingProject.ChartShape);
                //数据点
                for (int i = 0; i < chartAnalyResult.ResultData.Count; i++)
                {
                    var dataPoint = new DataPoint
                    {
                        AxisXLabel = chartAnalyResult.ResultData[i].XLabel,
                        YValue = chartAnalyResult.ResultData[i].YValue
                    };
                    // A line chart has no separate bars to label, so each label carries the
                    // position as well as its value, in the form position:value.
                    if (series.RenderAs == RenderAs.Line)
                    {
                        dataPoint.LabelText = chartAnalyResult.ResultData[i].XLabel + ":" +
                                              chartAnalyResult.ResultData[i].YLabel;
                    }
                    else
                    {
                        dataPoint.LabelText = chartAnalyResult.ResultData[i].YLabel;
                    }
                    series.DataPoints.Add(dataPoint);
                }
                // The chart, its axes and its title are built only on the first successful
                // analysis; later runs reuse it.
                if (_chart == null)
                {
                    _chart = new Chart
                    {
                        Focusable = false,
                        AnimationEnabled = true,
                        AnimatedUpdate = true,
                        IndicatorEnabled = false,
                        ToolBarEnabled = false,
                        ZoomingEnabled = false,
                        ScrollingEnabled = false,
                        Padding = new Thickness(20),
                        BorderThickness = new Thickness(0),
                        Theme = App.MissingProject.ChartTheme,
                        View3D = App.MissingProject.View3D
                    };
                    _chart.AxesX.Add(new Axis
                    {
                        Title = "位置",
                    });
                    _chart.AxesY.Add(new Axis
                    {
                        Title = "遗漏期数",
                    });
                    _chart.Titles.Add(new Title
                    {
                        Text = chartAnalyResult.Title
                    });
                    _chart.Series.Add(series);
                    GD_ChartContent.Child = _chart;
                    P_InfoSum.Visibility = Visibility.Visible;
                }
                else
                {
                    // Index 0 exists because the chart was created with exactly one title.
                    _chart.Titles[0] = new Title
                    {
                        Text = chartAnalyResult.Title
                    };
                    // Clearing before adding keeps exactly one series, which is what the Series[0]
                    // uses in the menu handler rely on.
                    _chart.Series.Clear();
                    _chart.Series.Add(series);
                }

                var inforSum = string.Empty;
                // Adding 0D forces floating-point division; for values 3, 4 and 8 the average is
                // 15 / 3.0 = 5, and an empty result gives NaN instead of throwing.
                var average = chartAnalyResult.ResultData.Select(a => a.YValue).Sum() / (chartAnalyResult.ResultData.Count + 0D);
                inforSum += string.Format("【遗漏总结】\r\n遗漏平均值 : {0}", string.Format("{0}期", average));
                inforSum += Environment.NewLine;
                // Lists each position with its value label in result order, joined with ">".
                var positionStr = chartAnalyResult.ResultData.Select(a => string.Format("{0}位 : {1}", a.XLabel,
                     a.YLabel));
                inforSum += string.Format("{0}", string.Join(">", positionStr));
                inforSum += Environment.NewLine;
                // OrderBy is stable, so positions with equal values keep their result order;
                // values 8, 3, 3 on positions A, B, C give B>C>A.
                var positionOrder = chartAnalyResult.ResultData.OrderBy(a => a.YValue);
                inforSum += string.Format("遗漏从小到大▷ {0}", string.Join(">", positionOrder.Select(a => a.XLabel)));

                TB_StartIssue.Text = chartAnalyResult.StartIssue;
                TB_LastIssue.Text = chartAnalyResult.LastIssue;
                TB_ForecastSum.Text = inforSum;
            }
        }

    }
}
