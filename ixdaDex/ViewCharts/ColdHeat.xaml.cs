/*
 * Shows a cold/heat analysis chart for the positions the user checks. SetChoiceItemList builds a
 * checkable list from the given items and hooks up selection, menu-setting and lottery-data
 * events, each of which can lead to StartAnaly. StartAnaly runs the analysis for the current game
 * type group, creates the chart on its first run and later replaces the chart's title and series,
 * then writes a text summary. Menu changes that only affect appearance restyle the existing chart
 * without re-running the analysis. The menu and data handlers do nothing until a chart exists, so
 * the first chart appears only after a selection with at least one checked item.
 */
using kwBasemo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using kwBasety.Classs;
using kwBasety.Structs;
using kwBasety.Enums;
using kwCore;
using kwCosee;
using kwBasemo.ClassTypes;
using System.Threading;

namespace ixdaDex.ViewCharts
{
    /// <summary>
    /// ColdHeat.xaml 的交互逻辑
    /// </summary>
    public partial class ColdHeat
    {
        /// <summary>
        /// Checkable wrappers bound to the list view; their IsChoice flags are read on each
        /// selection change to find the chosen names.
        /// </summary>
        List<ListViewChoiceMultiple> _bindItem;
        /// <summary>
        /// Created by StartAnaly on its first run without an analysis error; while null, the event
        /// handlers skip their work.
        /// </summary>
        Visifire.Charts.Chart _chart;

        public ColdHeat()
        {
            InitializeComponent();
        }

        internal void SetChoiceItemList(List<ListViewChoiceItem> listItems)
        {
            // Every item starts unchecked and keeps only the name, so nothing is charted until the
            // user checks an item.
            _bindItem = listItems.Select(a => new ListViewChoiceMultiple() { IsChoice = false, Name = a.Name }).ToList();
            CT_ListViewGroup.ItemsSource = _bindItem;
            CT_ListViewGroup.SelectionChanged += new SelectionChangedEventHandler(CT_ListViewGroup_SelectionChanged);
            App.ColdHeatProject.DataChangle += new MenuColdHeat.DataChangleHandler(MenuColdHeatProject_DataChangle);
            App.AppCoreProject.LotteryDatacChangedEvent += new EventHandler(AppCoreProject_LotteryDatacChanged);
            MainHelper.FirstReadMainImg(BT_AdvImg, str._3_ColdHeat_xaml_cs_._49);
        }

        void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e)
        {
            // A lottery data refresh only redraws a chart that is already shown.
            if (_chart != null)
            {
                StartAnaly();
                Thread.Sleep(100);
            }
        }

        private void MenuColdHeatProject_DataChangle(EMenuColdHeatEvent changleItem, kwBasemo.MenuColdHeat source)
        {
            // There is nothing to update before the first chart or before any position has been
            // chosen.
            if (_chart == null || App.ColdHeatProject.AnalyPositionItems == null)
                return;

            switch (changleItem)
            {
                // These settings change the analysed data, so the whole analysis is run again.
                case EMenuColdHeatEvent.AnalyCount:
                case EMenuColdHeatEvent.ViewIssueCount:
                case EMenuColdHeatEvent.HeatMin:
                    StartAnaly();
                    break;
                // The new shape is set on the current series, and StartAnaly then builds a
                // replacement series that reads its shape from the settings again.
                case EMenuColdHeatEvent.ChartShape:
                    _chart.Series[0].RenderAs = GetChartRenderAs(source.ChartShape);
                    StartAnaly();
                    break;
                // Theme, 3D and label toggles only restyle the existing chart and need no new
                // analysis.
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
        /// Maps the stored shape index to a render type. For example, 3 gives StackedArea, and any
        /// value outside 0 to 5 falls back to Column.
        /// </summary>
        Visifire.Charts.RenderAs GetChartRenderAs(int value)
        {
            switch (value)
            {
                case 0: return Visifire.Charts.RenderAs.Column;
                case 1: return Visifire.Charts.RenderAs.Pie;
                case 2: return Visifire.Charts.RenderAs.Radar;
                case 3: return Visifire.Charts.RenderAs.StackedArea;
                case 4: return Visifire.Charts.RenderAs.Spline;
                case 5: return Visifire.Charts.RenderAs.StepLine;
                default: return Visifire.Charts.RenderAs.Column;
            }
        }

        void CT_ListViewGroup_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Collects the names of all checked items, in list order.
            var choices = _bindItem.Where(a => a.IsChoice).Select(a => a.Name).ToList();
            // With nothing checked, the previous positions and chart are kept, so unchecking every
            // item does not clear the chart.
            if (choices.Count >= 1)
            {
                App.ColdHeatProject.AnalyPositionItems = choices;
                StartAnaly();
            }
        }

        void StartAnaly()
        {
            // The analysis takes its inputs from app-wide state. A non-empty Error returns early
            // without touching the chart or the summary.
            var result = new CoseeMeth().AnalyColdHeat(App.AppCoreProject.GameTypeGroup);
            if (!string.IsNullOrEmpty(result.Error))
                return;

            var dataSeries = new Visifire.Charts.DataSeries();
            dataSeries.LabelEnabled = App.ColdHeatProject.DisDataIndex;
            dataSeries.RenderAs = GetChartRenderAs(App.ColdHeatProject.ChartShape);
            // Each result entry becomes one data point, with XLabel on the X axis and YValue as
            // its height.
            for (int i = 0; i < result.ResultData.Count; i++)
            {
                var dataItem = new Visifire.Charts.DataPoint();
                dataItem.AxisXLabel = result.ResultData[i].XLabel;
                dataItem.YValue = result.ResultData[i].YValue;

                // Pie labels join the X label and the Y label with a separator string; every other
                // shape uses the Y label alone.
                if (dataSeries.RenderAs == Visifire.Charts.RenderAs.Pie)
                    dataItem.LabelText = result.ResultData[i].XLabel + str._3_ColdHeat_xaml_cs_._68_t_StackedBar100__ + result.ResultData[i].YLabel;
                else
                    dataItem.LabelText = result.ResultData[i].YLabel;

                dataSeries.DataPoints.Add(dataItem);
            }
            // The first run configures the chart once, places it in GD_ChartContent and reveals
            // the summary panel.
            if (_chart == null)
            {
                _chart = new Visifire.Charts.Chart();
                _chart.Focusable = false;
                _chart.AnimationEnabled = true;
                _chart.AnimatedUpdate = true;
                _chart.IndicatorEnabled = false;
                _chart.ToolBarEnabled = false;
                _chart.ZoomingEnabled = false;
                _chart.ScrollingEnabled = false;
                _chart.Padding = new Thickness(20);
                _chart.BorderThickness = new Thickness(0);
                _chart.Theme = App.ColdHeatProject.ChartTheme;
                _chart.View3D = App.ColdHeatProject.View3D;
                _chart.AxesX.Add(new Visifire.Charts.Axis() { Title = str._3_ColdHeat_xaml_cs_._85 });
                _chart.AxesY.Add(new Visifire.Charts.Axis() { Title = str._3_ColdHeat_xaml_cs_._89 });
                _chart.Titles.Add(new Visifire.Charts.Title() { Text = result.Title });
                _chart.Series.Add(dataSeries);
                GD_ChartContent.Child = _chart;
                P_InfoSum.Visibility = Visibility.Visible;
            }
            else
            {
                // Later runs keep the chart and its axes and replace only the title and the single
                // series.
                _chart.Titles[0] = new Visifire.Charts.Title() { Text = result.Title };
                _chart.Series.Clear();
                _chart.Series.Add(dataSeries);
            }

            string sumMsg = string.Empty;
            // The figure is AnalyDataCount divided by the number of result entries, as a floating
            // value via + 0.0, times the number of chosen positions. For example, 200 over 10
            // entries with 2 positions gives 40. An empty ResultData yields infinity or NaN rather
            // than an exception.
            sumMsg += string.Format(str._3_ColdHeat_xaml_cs_._93, result.AnalyDataCount / (result.ResultData.Count + 0.0) * App.ColdHeatProject.AnalyPositionItems.Count);
            sumMsg += Environment.NewLine;

            // Each entry is formatted from its X and Y labels, and the pieces are joined with one
            // separator.
            var numberStr = result.ResultData.Select(a => string.Format(str._3_ColdHeat_xaml_cs_._438, a.XLabel, a.YLabel));
            sumMsg += string.Format(str._3_ColdHeat_xaml_cs_._461, string.Join(str._3_ColdHeat_xaml_cs_._475, numberStr));
            sumMsg += Environment.NewLine;

            // Sorted ascending by YValue, so the entries with the lowest values are listed first.
            var orderNumberItems = result.ResultData.OrderBy(a => a.YValue);
            sumMsg += string.Format(str._3_ColdHeat_xaml_cs_._487, string.Join(str._3_ColdHeat_xaml_cs_._475, orderNumberItems.Select(a => a.XLabel)));

            TB_StartIssue.Text = result.StartIssue;
            TB_LastIssue.Text = result.LastIssue;
            TB_ForecastSum.Text = sumMsg;
        }
    }
}
