/*
 * Shows the last analysis result held in a shared collection chosen by name. The view has a title
 * line and a grid with one row per result item: the item's label, then its space-separated values.
 * When the subclass asks for it, the view also draws a polyline of the items' values. The
 * collection is looked up once in the constructor. The view listens to it only between Loaded and
 * Unloaded, and on each change it rebuilds the title, columns, rows and line from the newest
 * element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

using kwBasemo;
using kwBasemo.ClassTypes;

namespace kwCentex.ViewChart
{
    /// <summary>
    /// 全景图：显示 AllSeeProject.AnalyDataDic[name] 中最新的一份分析（每期一行：期号 + 各列），走势图另画折线
    /// </summary>
    public class ChartView : UserControl
    {
        /// <summary>
        /// Held for the view's lifetime and only read here, with the last element taken as the
        /// newest.
        /// </summary>
        private readonly ObservableCollection<object> _data;
        private readonly TextBlock _title = new TextBlock() { Margin = new Thickness(4) };
        private readonly DataGrid _grid = new DataGrid() { AutoGenerateColumns = false, IsReadOnly = true, CanUserAddRows = false };
        /// <summary>
        /// Null when the chart flag is false; ShowNewest skips plotting then.
        /// </summary>
        private readonly Polyline _line;

        protected ChartView(Enum name, bool chart)
        {
            _data = App.AllSeeProject.AnalyDataDic[name];
            DockPanel dock = new DockPanel();
            DockPanel.SetDock(_title, Dock.Top);
            dock.Children.Add(_title);
            if (chart)
            {
                // Stretch.Fill scales the raw points (index, negated value) into the fixed
                // 160-high area, so the code does no scaling.
                _line = new Polyline() { Stroke = Brushes.SteelBlue, StrokeThickness = 1.5, Stretch = Stretch.Fill, Height = 160, Margin = new Thickness(8) };
                DockPanel.SetDock(_line, Dock.Bottom);
                dock.Children.Add(_line);
            }
            // Added last so the DockPanel's fill goes to the grid, between the title on top and
            // the line at the bottom.
            dock.Children.Add(_grid);
            Content = dock;
            // 只在显示时订阅，换图后不再被静态数据表留住
            Loaded += (s, e) => { _data.CollectionChanged += Data_CollectionChanged; ShowNewest(); };
            // Paired with the Loaded subscription, so each load and unload cycle attaches the
            // handler once; the ShowNewest call on Loaded picks up changes made while the view was
            // unloaded.
            Unloaded += (s, e) => _data.CollectionChanged -= Data_CollectionChanged;
        }

        private void Data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ShowNewest();
        }

        private void ShowNewest()
        {
            // An empty collection gives a fresh SChartAnalyResult, so the grid ends up with no
            // rows. Elements must be SChartAnalyResult or the cast throws.
            SChartAnalyResult newest = _data.Count > 0 ? (SChartAnalyResult)_data[_data.Count - 1] : new SChartAnalyResult();
            List<SChartResultData> items = newest.ResultData ?? new List<SChartResultData>();
            // Example: Title "T", issues "001" and "050" and a count of 50 give "T  001 - 050
            // (50)". A non-empty Error replaces the whole line.
            _title.Text = string.IsNullOrEmpty(newest.Error) ? string.Format("{0}  {1} - {2}  ({3})", newest.Title, newest.StartIssue, newest.LastIssue, newest.AnalyDataCount) : newest.Error;
            // Example: XLabel "1001" with YLabel "3 5 7" gives ["1001","3","5","7"]. A null YLabel
            // splits as "" into one empty cell, so that row has two cells.
            List<string[]> rows = items.Select(d => new[] { d.XLabel }.Concat((d.YLabel ?? "").Split(' ')).ToArray()).ToList();
            _grid.Columns.Clear();
            // Columns are rebuilt on every refresh, as many as the longest row has cells. Rows of
            // 4 and 6 cells give 6 columns: the issue column, then columns headed 1 to 5.
            for (int i = 0; i < (rows.Count == 0 ? 0 : rows.Max(x => x.Length)); i++)
            {
                // The "[i]" path binds each column to index i of the row's string array.
                _grid.Columns.Add(new DataGridTextColumn() { Header = i == 0 ? "期号" : i.ToString(), Binding = new Binding("[" + i + "]") });
            }
            _grid.ItemsSource = rows;
            if (_line != null)
            {
                // 纵轴取负，值大者在上
                _line.Points = new PointCollection(items.Select((d, i) => new Point(i, -d.YValue)));
            }
        }
    }
}
