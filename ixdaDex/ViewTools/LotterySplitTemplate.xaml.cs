/*
 * Splits a set of lottery numbers into several groups and charts the group the user selects.
 * FormatContent must run first: it binds the position list, creates the API object and the chart
 * collection, and wires the list, grid and text events. The split button reads numbers from the
 * text box, or from the API when the box is empty. It then splits them by the count and mode in
 * the checked radio button's Tag, and binds the groups to the grid. Selecting a row or changing
 * positions redraws one lazily built chart whose series is bound to _chartBindData.
 */
using kwBasemo;
using kwBasemo.ClassTypes;
using kwBasety;
using kwBasety.Classs;
using kwBasety.Enums;
using kwCore;
using kwCosee;
using kwCpapi;
using kwCplan;
using Visifire.Charts;
using kwControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ixdaDex.ViewTools
{
    public partial class LotterySplitTemplate : UserControl
    {
        private ICpApi _cpApi;
        /// <summary>
        /// Holds the last split so Button_Click_Copy can find a group by Id. It stays null until a
        /// split succeeds.
        /// </summary>
        private List<CLotterySplitItem> _splitResult=null;
        /// <summary>
        /// Built on the first StartChart call that has a selected row. A non-null value also tells
        /// UpLotteryChangle that there is a chart to refresh.
        /// </summary>
        Chart _chart = null;
        /// <summary>
        /// The chart series keeps this collection as its DataSource, so StartChart refreshes the
        /// chart by replacing its contents rather than rebinding.
        /// </summary>
        private ObservableCollection<SChartResultData> _chartBindData;
        public int SplitType
        {
            set;
            get;
        }

        public LotterySplitTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Button_Click and the text handler both use _cpApi, and StartChart uses _chartBindData,
        /// so this call must come before any of them run.
        /// </summary>
        internal void FormatContent(ListBoxBindingInfo positionList)
        {
            LB_PositionList.ItemsSource =positionList.ItemsSource;
            _cpApi = new CpApi();
            _chartBindData = new ObservableCollection<SChartResultData>();
            
            LB_PositionList.SelectionChanged += (a, e) =>
            {
                StartChart();
            };
            
            DG_SplitResult.LoadingRow += (sd, ea) =>
            {
                // Row headers are 1-based, so the row at index 0 shows 1.
                ea.Row.Header = ea.Row.GetIndex() + 1;
            };

            TB_ResourceData.TextChanged += new TextChangedEventHandler(TB_ResourceData_TextChanged);
        }

        void TB_ResourceData_TextChanged(object sender, TextChangedEventArgs e)
        {            
            // positionCount is the count of positions parsed from the first item's name. This
            // assumes LB_PositionList holds at least one item.
            var positionCount = PublicExtendedFun.ToAnalyPosition(((ListBoxItemsSource)LB_PositionList.Items[0]).Name).Count;
            var baseNumbers = PublicExtendedFun.GetBaseNumberString(App.AppCoreProject.GameTypeGroup, positionCount);
            // filter is false for the 任选, 任二复式 and 任二组选 groups and true for every other group.
            bool filter = !(App.AppCoreProject.GameTypeGroup == EGameTypeGroup.任选 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.任二复式 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.任二组选);
            var numbers = _cpApi.LotteryFormat(TB_ResourceData.Text, filter, baseNumbers);
            if (App.AppCoreProject.GameTypeGroup.Equals(EGameTypeGroup.任二组选))
            {
                // For 任二组选, the count shown is taken after the numbers are converted by
                // SingleToGroup.
                numbers = _cpApi.SingleToGroup(numbers);
            }
            TB_NumberCount.Text = numbers.Count.ToString();
            numbers.Clear();
        }
            
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var source = new List<string[]>();
            var positionCount = PublicExtendedFun.ToAnalyPosition(((ListBoxItemsSource)LB_PositionList.Items[0]).Name).Count;
            var baseNumbers = PublicExtendedFun.GetBaseNumberString(App.AppCoreProject.GameTypeGroup, positionCount);
            bool filter = !(App.AppCoreProject.GameTypeGroup == EGameTypeGroup.任选 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.任二复式 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.任二组选);
            // Text that holds only line breaks counts as empty, so the numbers come from
            // GetLotteryNumberList instead of the text box.
            if (TB_ResourceData.Text.Replace(Environment.NewLine, "").Length >= 1)
            {
                source = _cpApi.LotteryFormat(TB_ResourceData.Text, filter, baseNumbers);
            }
            else
            {
                source = _cpApi.GetLotteryNumberList(filter, false, baseNumbers);
            }
            if (App.AppCoreProject.GameTypeGroup.Equals(EGameTypeGroup.任二组选))
            {
                source=_cpApi.SingleToGroup(source);
            }
            if (source.Count>0)
            {

                // The split options are radio buttons inside P_Split. If none is checked, the
                // method returns without a tip.
                ToggleButton checkedButton = EnumVisual<RadioButton>(P_Split).FirstOrDefault(a => a.IsChecked == true);
                if (checkedButton != null)
                {
                    bool smartSplit = checkedButton.Tag.ToString().Contains("Smart");
                    // The Tag gives both the mode and the count. For example, "Smart5" gives a
                    // smart split into 5 groups, and "5" gives an average split into 5. Letters
                    // are stripped before parsing, so the Tag must still hold only digits
                    // afterwards, or int.Parse throws.
                    int splitCount = int.Parse(Regex.Replace(checkedButton.Tag.ToString(), "[a-zA-Z]", ""));
                    // A split needs at least 2 groups and at least one number per group. For
                    // example, 3 numbers with a count of 5 fall through to the tip below.
                    if (splitCount>=2 && source.Count>= splitCount)
                    {
                        ICore coreMeth = new CoreMeth();
                        _splitResult = smartSplit ? coreMeth.LotterySplit(source, splitCount) : coreMeth.LotteryAverage(source, splitCount);
                        // Clearing ItemsSource first makes the grid rebind even when it already
                        // shows a split.
                        DG_SplitResult.ItemsSource = null;
                        DG_SplitResult.ItemsSource = _splitResult.OrderBy(a => a.NumberCount);
                        if (DG_SplitResult.Items.Count >= 1)
                        {
                            // Selecting the first row fires DG_SplitResult_SelectionChanged, so
                            // the chart is drawn at once for the smallest group.
                            DG_SplitResult.SelectedIndex = 0;
                            DG_SplitResult.Focus();
                        }
                        GC.Collect();
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            // Reached when no numbers were found or the count check failed.
            Messages.ShowTip("号码样式不符合要求.", this.TB_ResourceData);
        }

        /// <summary>
        /// 枚举可视化子项[T]
        /// </summary>
        /// <typeparam name="T">要查找的控件类型</typeparam>
        /// <param name="parent">母体</param>
        private static List<ToggleButton> EnumVisual<T>(Visual parent)
        {
            var buttons = new List<ToggleButton>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var childVisual = (Visual)VisualTreeHelper.GetChild(parent, i);
                if (childVisual != null)
                {
                    if (childVisual is T)
                    {
                        buttons.Add(childVisual as ToggleButton);
                    }
                    else
                    {
                        buttons = buttons.Concat(EnumVisual<T>(childVisual)).ToList();
                    }
                }
            }
            return buttons;
        }

        private void Button_Click_Text(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Tag picks the action. A Tag that matches none of the cases does
                // nothing.
                switch (((Button)sender).Tag.ToString())
                {
                    case "Clear":
                        TB_ResourceData.Text = null;
                        break;
                    case "Paste":
                        TB_ResourceData.Text = Clipboard.GetText();
                        break;
                    case "Copy":
                        Clipboard.SetDataObject(TB_ResourceData.Text);
                        Messages.ShowTip("已将号码复制到剪贴板.",this );
                        break;
                }
                
            }
            catch (Exception)
            {
                // Any exception from the clipboard calls is caught here and shown as a tip.
                Messages.ShowTip("未知系统错误.", this);
            }
        }

        private void Button_Click_Copy(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Tag holds the Id of its split group. If no split has been made yet,
                // _splitResult is null, and the exception goes to the catch below.
                var splitItem = _splitResult.FirstOrDefault(a => a.Id.Equals(((Button)sender).Tag.ToString()));
                if (splitItem != null)
                {
                    string lotteryNumbers = PublicExtendedFun.LotteryToSpiltGroup(splitItem.NumberList);
                    // Joining a one-element array returns the string unchanged.
                    Clipboard.SetDataObject(string.Join(" ", new[] { lotteryNumbers }));
                    Messages.ShowTip("已将号码复制到剪贴板.", this);
                }
            
                
            }
            catch (Exception)
            {
                Messages.ShowTip("未知系统错误.", this);
            }
        }

        internal void UpLotteryChangle()
        {
            // Positions changed before any row was charted are ignored here. They are picked up
            // the first time a row is selected.
            if (_chart != null)
            {
                StartChart();
            }

        }

        private void DG_SplitResult_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StartChart();
        }

        private void StartChart()
        {
            var activeRow = DG_SplitResult.SelectedItem != null ? ((CLotterySplitItem)DG_SplitResult.SelectedItem).NumberList : null;
            if (activeRow != null)
            {
                // Only checked positions are used, each parsed by ToAnalyPosition. The cast
                // requires FormatContent to have been given a List<ListBoxItemsSource> as the
                // items source.
                var positions = ((List<ListBoxItemsSource>)LB_PositionList.ItemsSource).Where(a=>a.IsCheck).Select(a => PublicExtendedFun.ToAnalyPosition(a.Name)).ToList();
                var chartData = new CoreMeth().LotterySplitChart(activeRow, positions, 50);

                if (_chart == null)
                {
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
                    axisX.ScrollBarOffset = 1d;
                    axisX.AxisLabels = new AxisLabels(); axisX.AxisLabels.Angle = -45d;
                    _chart.AxesX.Add(axisX);
                    _chart.Theme = "DesignTheme";
                    _chart.View3D = false;

                    DataSeries series = new DataSeries();
                    series.MarkerSize = 12;
                    series.LineThickness = 2;
                    series.DataMappings.Add(new DataMapping { MemberName = "Number", Path = "Number" });
                    // The chart's Value comes from each item's CombinationCount, while Number and
                    // Name map to the properties of the same names.
                    series.DataMappings.Add(new DataMapping { MemberName = "Value", Path = "CombinationCount" });
                    series.DataMappings.Add(new DataMapping { MemberName = "Name", Path = "Name" });
                    series.DataSource = _chartBindData;
                    series.LabelEnabled = true;
                    series.RenderAs = RenderAs.Line;
                    _chart.Series.Add(series);
                    // The chart is added to the visual tree only once. Later calls reuse it and
                    // only refresh the bound data.
                    P_ChartRoot.Children.Add(_chart);
                }
                // The bound collection is cleared and then refilled item by item, which updates
                // the series the chart already holds.
                _chartBindData.Clear();
                for (int i = 0; i < chartData.Count; i++)
                {
                    _chartBindData.Add(chartData[i]);
                }
            }
            
        }

        private void Button_Click_ChoicePositions(object sender, RoutedEventArgs e)
        {
            // The button's Tag chooses between selecting every position and clearing the
            // selection. Either change raises SelectionChanged, which redraws the chart.
            switch (((Button)sender).Tag.ToString())
            {
                case "Clear":
                    LB_PositionList.SelectAll();
                    break;
                case "Paste":
                    LB_PositionList.SelectedIndex = -1;
                    break;
            }
        }

    
    }

}
