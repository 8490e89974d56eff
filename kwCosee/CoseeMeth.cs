using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using kwBasemo;
using kwBasemo.ClassTypes;
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.Structs;
using kwCore;

namespace kwCosee
{
    /// <summary>
    /// 图表分析
    /// </summary>
    public interface ICosee
    {
        void ClearUserForcastChart(ListViewChoiceItem analyType);
        void ClearAllUserForcastChart();
        void SetAnalyChart(EGameTypeGroup group, ListViewChoiceItem analyType);
        SChartAnalyResult AnalyIndexSum(EGameTypeGroup group);
        SChartAnalyResult AnalyIndexTrend(EGameTypeGroup group);
    }

    /// <summary>
    /// 图表分析：读取 App 中各分析页的选项与开奖数据（LotteryData，新的在后）
    /// </summary>
    public class CoseeMeth : ICosee
    {
        /// <summary>
        /// 冷热：AnalyPositionItems 各位在最近 AnalyCount 期（0 = 全部；向前跳过 ViewIssueCount 期）中每个号码出现的次数；
        /// 次数 ≥ HeatMin（> 0）的号码标“热”
        /// </summary>
        public SChartAnalyResult AnalyColdHeat(EGameTypeGroup group)
        {
            MenuColdHeat menu = App.ColdHeatProject;
            List<int> positions = Positions(menu.AnalyPositionItems);
            List<CLottDataItem> draws = Window(menu.AnalyCount, menu.ViewIssueCount);
            // A missing position is reported ahead of too little data.
            if (positions.Count == 0 || draws == null)
                return new SChartAnalyResult { Error = positions.Count == 0 ? NoPosition : TooFewData };

            SChartAnalyResult result = Result(string.Join(",", menu.AnalyPositionItems.Select(a => a.ToDescription())) + " 冷热", draws);
            foreach (string number in Pool(group))
            {
                int value = int.Parse(number);
                // A number drawn at two selected positions in one draw counts twice.
                int count = draws.Sum(d => Numbers(d, positions).Count(n => n == value));
                result.ResultData.Add(new SChartResultData
                {
                    XLabel = number,
                    YValue = count,
                    YLabel = string.Format("{0}({1:0.#}%)", count, 100.0 * count / (draws.Count * positions.Count)) + (menu.HeatMin > 0 && count >= menu.HeatMin ? "热" : "")
                });
            }
            return result;
        }

        /// <summary>
        /// 遗漏：AnalyPositionItems 每一位一个点。目标 AnalyType：0 号码 AnalyPosition、1 大、2 小、3 单、4 双；
        /// AnalyStat：0 当前遗漏、1 最大遗漏、2 平均遗漏（未出现的期数 / (出现次数 + 1)）
        /// </summary>
        public SChartAnalyResult AnalyMissing(EGameTypeGroup group)
        {
            MenuMissing menu = App.MissingProject;
            List<CLottDataItem> draws = Window(0, 0);
            if (menu.AnalyPositionItems == null || menu.AnalyPositionItems.Count == 0 || draws == null)
                return new SChartAnalyResult { Error = draws == null ? TooFewData : NoPosition };

            int[] pool = Pool(group).Select(int.Parse).ToArray();
            Func<int, bool> target;
            string targetText;
            switch (menu.AnalyType)
            {
                // Big means at or above the pool element at the middle index; for an ascending
                // pool 0..9 that is 5..9.
                case 1: target = n => IsBig(n, pool); targetText = "大"; break;
                case 2: target = n => !IsBig(n, pool); targetText = "小"; break;
                case 3: target = n => n % 2 == 1; targetText = "单"; break;
                case 4: target = n => n % 2 == 0; targetText = "双"; break;
                // AnalyType 0 and any unlisted value fall back to matching the single number
                // AnalyPosition.
                default: target = n => n == menu.AnalyPosition; targetText = menu.AnalyPosition.ToString(); break;
            }
            string[] statText = { "当前遗漏", "最大遗漏", "平均遗漏" };
            // Clamping keeps stat a valid index into statText.
            int stat = Math.Clamp(menu.AnalyStat, 0, 2);

            SChartAnalyResult result = Result(targetText + " " + statText[stat], draws);
            foreach (Enum item in menu.AnalyPositionItems)
            {
                List<int> positions = item.ToAnalyPosition();
                int run = 0, max = 0, hits = 0;
                foreach (CLottDataItem draw in draws)
                {
                    // Draws run oldest first, so after the loop run is the omission since the
                    // latest hit; max is raised only on misses.
                    if (Numbers(draw, positions).Any(target)) { hits++; run = 0; }
                    else max = Math.Max(max, ++run);
                }
                // Average: 10 draws with 3 hits gives (10 - 3) / 4 = 1.75.
                double value = stat == 0 ? run : stat == 1 ? max : (draws.Count - hits) / (hits + 1.0);
                // Position labels are 1-based.
                result.ResultData.Add(new SChartResultData { XLabel = string.Join(",", positions.Select(p => p + 1)), YValue = value, YLabel = value.ToString("0.##") });
            }
            return result;
        }

        /// <summary>
        /// 当红指标：AnalyPositionItem 的指标在最近 DataCount 期（0 = 全部）中各类别出现的期数；
        /// 只显示次数最多的 ShowCount 个类别（0 = 全部），次数 ≥ RefLine（> 0）的标“▲”
        /// </summary>
        public SChartAnalyResult AnalyIndexSum(EGameTypeGroup group)
        {
            MenuIndexSum menu = App.IndexSumProject;
            SChartAnalyResult result = IndexValues(group, menu.AnalyPositionItem, menu.DataCount);
            if (!string.IsNullOrEmpty(result.Error))
                return result;

            List<SChartResultData> values = result.ResultData;
            // Categories are ranked by how many draws they appear in and cut to ShowCount. They
            // are then reordered by their first draw's value so the axis follows the indicator
            // value. On equal counts, the category that appeared first wins.
            result.ResultData = values.GroupBy(a => a.YLabel).OrderByDescending(a => a.Count()).Take(menu.ShowCount > 0 ? menu.ShowCount : int.MaxValue)
                .OrderBy(a => a.First().YValue).Select(a => new SChartResultData
                {
                    XLabel = a.Key,
                    YValue = a.Count(),
                    YLabel = a.Count() + (menu.RefLine > 0 && a.Count() >= menu.RefLine ? "▲" : "")
                }).ToList();
            return result;
        }

        /// <summary>
        /// 走势：AnalyPositionItem 的指标在最近 DataCount 期（0 = 全部）中每期一个点（XLabel 期号，YValue 指标值，YLabel/LegendText 类别）；
        /// 属于出现最多的 ShowCount 个类别（0 = 全部）的点用红色圆点标出
        /// </summary>
        public SChartAnalyResult AnalyIndexTrend(EGameTypeGroup group)
        {
            MenuIndexTrend menu = App.IndexTrendProject;
            SChartAnalyResult result = IndexValues(group, menu.AnalyPositionItem, menu.DataCount);
            if (!string.IsNullOrEmpty(result.Error))
                return result;

            // Ties at the ShowCount cut go to the category that appeared first.
            HashSet<string> hot = new HashSet<string>(result.ResultData.GroupBy(a => a.YLabel).OrderByDescending(a => a.Count())
                .Take(menu.ShowCount > 0 ? menu.ShowCount : int.MaxValue).Select(a => a.Key));
            result.ResultData = result.ResultData.Select(a => new SChartResultData
            {
                XLabel = a.XLabel,
                YValue = a.YValue,
                YLabel = a.YLabel,
                LegendText = a.YLabel,
                MarkerType = hot.Contains(a.YLabel) ? "Circle" : "Square",
                MarkerColor = hot.Contains(a.YLabel) ? "Red" : "Gray"
            }).ToList();
            return result;
        }

        /// <summary>
        /// 全景快照：每次调用向 App.AllSeeProject.AnalyDataDic[analyType.Name] 追加一个 SChartAnalyResult
        /// （Title = 图表名，StartIssue/LastIssue/AnalyDataCount = 全部开奖数据）。图表名标注它覆盖的位置与折线值（AnalyPosition、Kind）。
        /// ResultData 每期一项（新的在后）：XLabel = 期号；YLabel = 以单个空格相连的各格文字：该期覆盖位置的号码，
        /// 接着号码池每个号码在这些位置的当前遗漏（连续未开出的期数）；尾数图的号码与号码池都取尾数 0-9。
        /// YValue = 折线值：和值、跨度、形态（不同号码个数）、遗漏（最大的当前遗漏）、尾数（和尾）。界面存在时在 UI 线程追加。
        /// </summary>
        public void SetAnalyChart(EGameTypeGroup group, ListViewChoiceItem analyType)
        {
            List<CLottDataItem> draws = Window(0, 0);
            if (draws == null)
                return;

            List<int> positions = analyType.Name.ToAnalyPosition();
            EAnalyKind kind = analyType.Name.ToAnalyKind();
            // Tail charts use a fixed pool of 0-9 to match the tail digits in cells.
            int[] pool = kind == EAnalyKind.Tail ? Enumerable.Range(0, 10).ToArray() : Pool(group).Select(int.Parse).ToArray();
            // Omission carries across draws and starts at 0, so it is counted from the window's
            // first draw.
            int[] omission = new int[pool.Length];

            SChartAnalyResult result = Result(analyType.Name.ToDescription(), draws);
            foreach (CLottDataItem draw in draws)
            {
                List<int> numbers = Numbers(draw, positions);
                List<int> cells = kind == EAnalyKind.Tail ? numbers.Select(n => n % 10).ToList() : numbers;
                for (int i = 0; i < pool.Length; i++)
                    omission[i] = cells.Contains(pool[i]) ? 0 : omission[i] + 1;
                double value;
                switch (kind)
                {
                    case EAnalyKind.Span: value = numbers.Max() - numbers.Min(); break;
                    case EAnalyKind.Form: value = numbers.Distinct().Count(); break;
                    case EAnalyKind.Omission: value = omission.Max(); break;
                    case EAnalyKind.Tail: value = numbers.Sum() % 10; break;
                    default: value = numbers.Sum(); break;
                }
                result.ResultData.Add(new SChartResultData { XLabel = draw.LottIssue, YLabel = string.Join(" ", cells.Concat(omission)), YValue = value });
            }

            ObservableCollection<object> snapshots = App.AllSeeProject.AnalyDataDic[analyType.Name];
            // IsWpfLoaded is checked first so that AddOnUiThread, which references WPF types, is
            // never compiled without WPF. When there is no WPF application, the add happens on the
            // calling thread.
            if (!IsWpfLoaded() || !AddOnUiThread(snapshots, result))
                snapshots.Add(result);
        }

        /// <summary>
        /// 关闭当前分析：丢弃该图表类型的全部快照
        /// </summary>
        public void ClearUserForcastChart(ListViewChoiceItem analyType)
        {
            ObservableCollection<object> snapshots;
            if (analyType.Name != null && App.AllSeeProject.AnalyDataDic.TryGetValue(analyType.Name, out snapshots))
                snapshots.Clear();
        }

        /// <summary>
        /// 关闭所有预测曲线和分析：丢弃所有图表类型的快照
        /// </summary>
        public void ClearAllUserForcastChart()
        {
            foreach (ObservableCollection<object> snapshots in App.AllSeeProject.AnalyDataDic.Values)
                snapshots.Clear();
        }

        private const string NoPosition = "未选择位置";
        private const string TooFewData = "开奖数据不足";

        /// <summary>
        /// 最近 count 期（count ≤ 0 为全部），先跳过最新的 skip 期；数据不足时为 null
        /// </summary>
        private static List<CLottDataItem> Window(int count, int skip)
        {
            List<CLottDataItem> data = App.AppCoreProject.LotteryData;
            // A count ≤ 0 takes everything left after the skip.
            int take = count > 0 ? count : data.Count - skip;
            if (take <= 0 || data.Count < take + skip)
                return null;
            // With 100 draws, a count of 30 and a skip of 5, this returns items 65..94.
            return data.GetRange(data.Count - skip - take, take);
        }

        private static SChartAnalyResult Result(string title, List<CLottDataItem> draws)
        {
            return new SChartAnalyResult
            {
                Title = title,
                StartIssue = draws[0].LottIssue,
                LastIssue = draws[draws.Count - 1].LottIssue,
                AnalyDataCount = draws.Count,
                ResultData = new List<SChartResultData>()
            };
        }

        private static string[] Pool(EGameTypeGroup group)
        {
            // The first entry of the base number strings is used; the pool is empty if there is
            // none.
            return group.GetBaseNumberString(1).FirstOrDefault() ?? new string[0];
        }

        private static List<int> Positions(List<Enum> items)
        {
            // Distinct stops overlapping position items from reading one position twice.
            return items == null ? new List<int>() : items.SelectMany(a => a.ToAnalyPosition()).Distinct().ToList();
        }

        private static List<int> Numbers(CLottDataItem draw, List<int> positions)
        {
            // Positions past the draw's length are skipped.
            return positions.Where(p => p < draw.LottNumb.Count).Select(p => draw.LottNumb[p]).ToList();
        }

        private static bool IsBig(int number, int[] pool)
        {
            return number >= pool[pool.Length / 2];
        }

        /// <summary>
        /// 指标项（Name 为 EChoiceIndex，组名为位置组）在最近 count 期的逐期指标：XLabel 期号、YLabel 类别、YValue 指标值（比例类为前一项的个数）
        /// </summary>
        private static SChartAnalyResult IndexValues(EGameTypeGroup group, ListViewChoiceItem item, int count)
        {
            List<CLottDataItem> draws = Window(count, 0);
            List<int> positions = item.GroupItem.GroupName == null ? new List<int>() : item.GroupItem.GroupName.ToAnalyPosition();
            // 走势页保留此结果供翻页读取 ResultData，出错时也给空表
            if (draws == null || positions.Count == 0)
                return new SChartAnalyResult { Error = draws == null ? TooFewData : NoPosition, ResultData = new List<SChartResultData>() };

            int[] pool = Pool(group).Select(int.Parse).ToArray();
            SChartAnalyResult result = Result(item.Name.ToDescription(), draws);
            foreach (CLottDataItem draw in draws)
            {
                List<int> numbers = Numbers(draw, positions);
                // Counts of remainders 0, 1 and 2: 3,4,8 gives [1,1,1].
                int[] routes = Enumerable.Range(0, 3).Select(r => numbers.Count(a => a % 3 == r)).ToArray();
                string label;
                double value;
                switch ((EChoiceIndex)item.Name)
                {
                    case EChoiceIndex.和值: value = numbers.Sum(); label = value.ToString(); break;
                    case EChoiceIndex.跨度: value = numbers.Max() - numbers.Min(); label = value.ToString(); break;
                    case EChoiceIndex.大小: value = numbers.Count(a => IsBig(a, pool)); label = value + ":" + (numbers.Count - value); break;
                    case EChoiceIndex.单双: value = numbers.Count(a => a % 2 == 1); label = value + ":" + (numbers.Count - value); break;
                    case EChoiceIndex.质合: value = numbers.Count(IsPrime); label = value + ":" + (numbers.Count - value); break;
                    case EChoiceIndex.零一二路: value = routes[0]; label = string.Join(":", routes); break;
                    // 2,2,5 has two distinct numbers out of three, so it is labelled 对子.
                    default: value = numbers.Distinct().Count(); label = value == 1 ? "豹子" : value < numbers.Count ? "对子" : "全不同"; break;
                }
                result.ResultData.Add(new SChartResultData { XLabel = draw.LottIssue, YValue = value, YLabel = label });
            }
            return result;
        }

        /// <summary>
        /// 质数（彩票习惯：1 也算质数）
        /// </summary>
        private static bool IsPrime(int number)
        {
            // Trial divisors run 2..floor(√n). For 2 and 3 the range is empty, so both are prime;
            // for 9 it is 2..3.
            return number == 1 || (number > 1 && Enumerable.Range(2, (int)Math.Sqrt(number) - 1).All(d => number % d != 0));
        }

        private static bool IsWpfLoaded()
        {
            // WPF is detected by loaded assembly name without touching any WPF type.
            return AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework");
        }

        /// <summary>
        /// 只在 WPF 已加载时调用（本方法引用 WPF 类型）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool AddOnUiThread(ObservableCollection<object> snapshots, object item)
        {
            System.Windows.Application app = App.Current;
            if (app == null)
                return false;
            // Invoke blocks until the item has been added on the UI thread.
            app.Dispatcher.Invoke(() => snapshots.Add(item));
            return true;
        }
    }
}
