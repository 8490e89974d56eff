/*
 * Builds a filter form for one game group and position count, then narrows a shared list of
 * candidate numbers with it. The constructor picks the condition labels for the group, makes one
 * input per label and stores each input by its label in _inputs. GetFilter later reads the inputs
 * back by the same labels into a NarrowFilter, whose Apply runs on the full list. Show records the
 * list on display, and the copy and save buttons export that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using kwBasety.Enums;
using kwBasemo;
using kwControl;
using kwCore;
using kwCpapi;

namespace kwCentex.ViewNarrow
{
    /// <summary>
    /// 缩水工具：从本彩种本位数的全部号码出发，按所填条件过滤，显示剩余注数，可复制或保存
    /// </summary>
    public class NarrowPanel : UserControl
    {
        /// <summary>
        /// Read only by GetFilter, for the big-number threshold and the number of position entries.
        /// </summary>
        private readonly List<string[]> _pool;
        /// <summary>
        /// Every narrowing starts from this full list, so conditions don't stack on the previous
        /// result.
        /// </summary>
        private readonly List<string[]> _space;
        /// <summary>
        /// The list last passed to Show; copy and save export it.
        /// </summary>
        private List<string[]> _result;
        /// <summary>
        /// Keyed by label text. GetFilter reads conditions only through these keys, so a label
        /// renamed in the constructor must be renamed in GetFilter too.
        /// </summary>
        private readonly Dictionary<string, Control> _inputs = new Dictionary<string, Control>();
        private readonly TextBlock _count = new TextBlock() { Margin = new Thickness(4) };
        private readonly ListBox _list = new ListBox();

        protected NarrowPanel(EGameTypeGroup group, int size)
        {
            // 全部号码由 CoreMeth.FormatNarrowBinding 在建此面板前备好
            DataContext = App.NarrowToolProject;
            _space = App.NarrowToolProject.NumberSpace;
            _pool = group.GetBaseNumberString(size);
            // Groups other than SSC, PK10 and K3 fall to the last list, which has no position,
            // route or form keys.
            string keys = group == EGameTypeGroup.SSC ? "定位 胆码 杀号 和值 跨度 奇数个数 大数个数 质数个数 012路 形态"
                : group == EGameTypeGroup.PK10 ? "定位 胆码 杀号 和值 跨度 奇数个数 大数个数"
                : group == EGameTypeGroup.K3 ? "胆码 杀号 和值 形态 连号"
                : "胆码 杀号 和值 跨度 奇数个数 大数个数 质数个数";

            StackPanel filters = new StackPanel() { Width = 260, Margin = new Thickness(4) };
            // 定位 expands into one row per position: size 3 puts 第1位, 第2位 and 第3位 in its place,
            // ahead of 胆码.
            foreach (string key in keys.Split(' ').SelectMany(k => k == "定位" ? Enumerable.Range(1, size).Select(i => "第" + i + "位") : new[] { k }))
            {
                // Three-state and starting unset, so an untouched box gives Run = null. Only the
                // K3 list has this key.
                Control input = key == "连号" ? new CheckBox() { IsThreeState = true, IsChecked = null } : (Control)new TextBox();
                _inputs[key] = input;
                DockPanel row = new DockPanel() { Margin = new Thickness(0, 2, 0, 2) };
                row.Children.Add(new TextBlock() { Text = key, Width = 70 });
                row.Children.Add(input);
                filters.Children.Add(row);
            }
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 6, 0, 0) };
            foreach (string text in new[] { "缩水", "复制", "保存" })
            {
                // Tag carries the label text that Button_Click switches on.
                Button button = new Button() { Content = text, Tag = text, Width = 60, Margin = new Thickness(0, 0, 6, 0) };
                button.Click += Button_Click;
                buttons.Children.Add(button);
            }
            filters.Children.Add(buttons);

            DockPanel results = new DockPanel();
            DockPanel.SetDock(_count, Dock.Top);
            results.Children.Add(_count);
            results.Children.Add(_list);
            DockPanel root = new DockPanel();
            DockPanel.SetDock(filters, Dock.Left);
            root.Children.Add(new ScrollViewer() { Content = filters, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            root.Children.Add(results);
            Content = root;
            // Shows the full list at once, so copy and save have data before any narrowing.
            Show(_space);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            switch (((Button)sender).Tag.ToString())
            {
                case "缩水":
                    try
                    {
                        // Only the parse errors raised while GetFilter reads the inputs are
                        // caught; anything else, such as an error from Apply, propagates.
                        Show(GetFilter().Apply(_space));
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                    {
                        Messages.ShowTip("条件格式有误", this);
                    }
                    break;
                case "复制":
                    // Copies the list on display, which is the full list if nothing has been
                    // narrowed yet.
                    Clipboard.SetDataObject(PublicExtendedFun.LotteryToSpiltGroup(_result));
                    Messages.ShowTip("复制成功", this);
                    break;
                case "保存":
                    new CpApi().SaveTextFile("TXT文本（*.txt）|*.txt|所有文件（*.*）|*.*", PublicExtendedFun.LotteryToSpiltGroup(_result));
                    break;
            }
        }

        private void Show(List<string[]> result)
        {
            _result = result;
            _count.Text = "剩余注数：" + result.Count;
            _list.ItemsSource = result.Select(b => string.Join(" ", b)).ToList();
        }

        /// <summary>
        /// 读出所填条件：号码以空格或逗号分隔，范围写作 “最小-最大”
        /// </summary>
        private NarrowFilter GetFilter()
        {
            // BigFrom is half the largest number in _pool[0] plus one, using integer division: 9
            // gives 5 and 11 gives 6. Positions has one entry per element of _pool, and a position
            // with no input yields null.
            return new NarrowFilter()
            {
                BigFrom = _pool[0].Max(int.Parse) / 2 + 1,
                Positions = Enumerable.Range(1, _pool.Count).Select(i => Ints("第" + i + "位")).ToArray(),
                Contain = Ints("胆码"),
                Exclude = Ints("杀号"),
                SumMin = Range("和值", 0),
                SumMax = Range("和值", 1),
                SpanMin = Range("跨度", 0),
                SpanMax = Range("跨度", 1),
                OddCounts = Ints("奇数个数"),
                BigCounts = Ints("大数个数"),
                PrimeCounts = Ints("质数个数"),
                Routes = Texts("012路"),
                Forms = Ints("形态"),
                Run = _inputs.ContainsKey("连号") ? ((CheckBox)_inputs["连号"]).IsChecked : null
            };
        }

        private string Text(string key)
        {
            // Empty for a missing key or for the check box, so absent conditions parse as unset.
            return _inputs.ContainsKey(key) && _inputs[key] is TextBox ? ((TextBox)_inputs[key]).Text.Trim() : "";
        }

        private List<string> Texts(string key)
        {
            List<string> texts = Text(key).Split(new[] { ' ', ',', '，' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Splits on spaces, ASCII commas and full-width commas. An empty box gives null rather
            // than an empty list.
            return texts.Count == 0 ? null : texts;
        }

        private List<int> Ints(string key)
        {
            // Null passes through. A non-number throws FormatException and a too-large number
            // throws OverflowException; Button_Click catches both.
            return Texts(key)?.Select(int.Parse).ToList();
        }

        private int? Range(string key, int end)
        {
            string[] ends = Text(key).Split('-');
            // An end of 0 is the minimum and 1 the maximum: "10-20" gives 10 and 20, a single "15"
            // gives 15 for both, and an empty box gives null. "-5" has an empty first part, so
            // int.Parse throws.
            return Text(key) == "" ? (int?)null : int.Parse(ends[Math.Min(end, ends.Length - 1)]);
        }
    }
}
