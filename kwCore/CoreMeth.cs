/*
 * Builds the option lists that the UI pages show, stores the chosen game and its cached draw data,
 * and processes bet number lists. Most lists start from Length, the count of numbers per draw.
 * Windows and Position turn that count into EChoicePosition members, and Items or Chart wrap them
 * into grouped items. SetGameModel fills App.AppCoreProject, which GetPlanFormulaDefaultSetUp,
 * LotterySplit and LotterySplitChart read later, so it has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kwBasemo;
using kwBasemo.ClassTypes;
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.SSC.Enums;
using kwBasety.Structs;
using kwCon;
using kwCpapi;
using SscTest = kwBasety.SSC.Enums.EChoicePlanTestItem;
using Pk10Test = kwBasety.PK10.Enums.EChoicePlanTestItem;
using C11x5Test = kwBasety.C11X5.Enums.EChoicePlanTestItem;

namespace kwCore
{
    /// <summary>
    /// 彩种模型、各页选项、号码处理
    /// </summary>
    public interface ICore
    {
        List<ListViewChoiceItem> GetChoiceItemList(EGameTypeGroup group);
        List<ListViewChoiceItem> GetChoiceItemPlanTest(EGameTypeGroup group);
        List<ListViewChoiceItem> GetChoiceItemChart(EGameTypeGroup group);
        List<ListViewChoiceItem> GetChoiceItemIndexTrend(EGameTypeGroup group);
        List<ListViewChoiceItem> GetChoiceItemIndexSum(EGameTypeGroup group);
        List<ListViewChoiceItem> GetChoiceItemPosition(EGameTypeGroup group);
        void FormatNarrowBinding(ENarrowToolType toolType);
        ListBoxBindingInfo GetSplitChoicePosition1(EGameTypeGroup group);
        ListBoxBindingInfo GetSplitChoicePosition2(EGameTypeGroup group);
        ListBoxBindingInfo GetSplitChoicePosition3(EGameTypeGroup group);
        List<CLotterySplitItem> LotterySplit(List<string[]> source, int splitCount);
        List<CLotterySplitItem> LotteryAverage(List<string[]> source, int splitCount);
    }

    /// <summary>
    /// SetGameModel, PlaySound, GetPlanFormulaDefaultSetUp, GetPlanTestChoicePosition,
    /// NarrowResourceHandle and LotterySplitChart are public but not part of ICore.
    /// </summary>
    public class CoreMeth : ICore
    {
        #region 彩种

        /// <summary>
        /// 设置彩种与彩种大类（数据目录随彩种），读入缓存的开奖数据；无对应大类时为 false
        /// </summary>
        public bool SetGameModel(EGameType gameType)
        {
            // QQScj keeps the SSC group, and any other game type takes the group with its own
            // name. A name with no matching group returns false before any state changes.
            EGameTypeGroup group = EGameTypeGroup.SSC;
            if (gameType != EGameType.QQScj && !Enum.TryParse(gameType.ToString(), out group))
            {
                return false;
            }
            App.AppCoreProject.GameType = gameType;
            App.AppCoreProject.GameTypeGroup = group;
            App.AppCoreProject.LotteryData = new CacheInfo().ReadLotteryDataFile();
            return true;
        }

        /// <summary>
        /// 提示音（系统声音）
        /// </summary>
        public void PlaySound(EPlaySound sound)
        {
            System.Media.SystemSounds.Asterisk.Play();
        }

        /// <summary>
        /// 每期开奖的号码个数
        /// </summary>
        private static int Length(EGameTypeGroup group)
        {
            switch (group)
            {
                case EGameTypeGroup.SSC:
                case EGameTypeGroup.C11X5: return 5;
                case EGameTypeGroup.PK10: return 10;
                case EGameTypeGroup.KL10: return 8;
                case EGameTypeGroup.KL8: return 20;
                case EGameTypeGroup.LHC: return 7;
                case EGameTypeGroup.SSL:
                case EGameTypeGroup.K3:
                case EGameTypeGroup.XY28: return 3;
                // An unlisted group gives 0, which leaves Windows, IndexItems and the position
                // lists empty.
                default: return 0;
            }
        }

        /// <summary>
        /// 第 from 至 to 位（1 起）
        /// </summary>
        private static Enum Position(int from, int to)
        {
            // Builds the member name as text and parses it; a span with no member, such as 1 to 4,
            // makes Enum.Parse throw. Example: (2, 2) gives 第2位 and (1, 3) gives 第1至3位.
            return (Enum)Enum.Parse(typeof(EChoicePosition), from == to ? "第" + from + "位" : "第" + from + "至" + to + "位");
        }

        /// <summary>
        /// length 位中所有连续 size 位（多位的只到第 10 位）
        /// </summary>
        private static List<Enum> Windows(int length, int size)
        {
            // Only single positions go past the tenth, so the cap applies just to sizes above 1.
            length = size > 1 ? Math.Min(length, 10) : length;
            // Yields length - size + 1 windows starting at positions 1, 2 and so on, and none when
            // size exceeds length. Example: (5, 2) gives 第1至2位 to 第4至5位, and (20, 3) gives eight
            // triples ending at 第8至10位.
            return Enumerable.Range(1, Math.Max(0, length - size + 1)).Select(i => Position(i, i + size - 1)).ToList();
        }

        private static List<ListViewChoiceItem> Items(Enum groupName, IEnumerable<Enum> names)
        {
            // Each item gets its own ListViewGroupItem; ListViewGroup later puts items with equal
            // GroupName values under one header.
            return names.Select(a => new ListViewChoiceItem() { Name = a, GroupItem = new ListViewGroupItem() { GroupName = groupName } }).ToList();
        }

        /// <summary>
        /// 全景图表项：每个分组名后跟该组的图表名
        /// </summary>
        private static List<ListViewChoiceItem> Chart(params Enum[] groupsAndNames)
        {
            var list = new List<ListViewChoiceItem>();
            Enum group = null;
            foreach (var a in groupsAndNames)
            {
                // Each argument of the first argument's type opens a new group, and each other
                // argument becomes one item of the latest group. For SSC, FiveSee followed by
                // Five, Five5 and Five8 yields three items under FiveSee. An empty call returns an
                // empty list without touching element 0.
                if (a.GetType() == groupsAndNames[0].GetType()) group = a;
                else list.AddRange(Items(group, new[] { a }));
            }
            return list;
        }

        private static IEnumerable<Enum> All<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<Enum>();
        }

        #endregion

        #region 选项

        /// <summary>
        /// 方案玩法：各位定位，各连续二、三位直选（快3为一组）
        /// </summary>
        public List<ListViewChoiceItem> GetChoiceItemList(EGameTypeGroup group)
        {
            int length = Length(group);
            bool k3 = group == EGameTypeGroup.K3;
            List<ListViewChoiceItem> items = Items(k3 ? EChoiceItemList_Group.K3 : EChoiceItemList_Group.定位, Windows(length, 1));
            // SSC, with 5 numbers, gets 5 定位 items plus 4 pairs and 3 triples under 直选. K3, with 3
            // numbers, puts all 6 items in its one group.
            items.AddRange(Items(k3 ? EChoiceItemList_Group.K3 : EChoiceItemList_Group.直选, Windows(length, 2).Concat(Windows(length, 3))));
            return items;
        }

        /// <summary>
        /// 方案检测玩法（定位与不定位）
        /// </summary>
        public List<ListViewChoiceItem> GetChoiceItemPlanTest(EGameTypeGroup group)
        {
            switch (group)
            {
                // These items are grouped under the game group itself; groups not listed get no
                // test items.
                case EGameTypeGroup.SSC: return Items(group, new Enum[] { SscTest.One, SscTest.Two });
                case EGameTypeGroup.PK10: return Items(group, new Enum[] { Pk10Test.PK10One, Pk10Test.PK10Six });
                case EGameTypeGroup.C11X5: return Items(group, new Enum[] { C11x5Test.C11X5One, C11x5Test.C11X5Two });
                default: return new List<ListViewChoiceItem>();
            }
        }

        /// <summary>
        /// 全景图：名称与组名为 ViewAllSee/MainPanel 按彩种转换的枚举
        /// </summary>
        public List<ListViewChoiceItem> GetChoiceItemChart(EGameTypeGroup group)
        {
            switch (group)
            {
                case EGameTypeGroup.SSC:
                    return Chart(EChoiceAnalyChart_Group.OneSee, EChoiceAnalyChart.One, EChoiceAnalyChart_Group.TwoSee, EChoiceAnalyChart.Two,
                        EChoiceAnalyChart_Group.ThreeSee, EChoiceAnalyChart.Three, EChoiceAnalyChart_Group.FourSee, EChoiceAnalyChart.Four,
                        EChoiceAnalyChart_Group.FiveSee, EChoiceAnalyChart.Five, EChoiceAnalyChart.Five5, EChoiceAnalyChart.Five8,
                        EChoiceAnalyChart_Group.ThreeForm, EChoiceAnalyChart.Form3);
                case EGameTypeGroup.SSL:
                    return Chart(kwBasety.SSL.Enums.EChoiceAnalyChart_Group.OneSee, kwBasety.SSL.Enums.EChoiceAnalyChart.One,
                        kwBasety.SSL.Enums.EChoiceAnalyChart_Group.TwoSee, kwBasety.SSL.Enums.EChoiceAnalyChart.Two,
                        kwBasety.SSL.Enums.EChoiceAnalyChart_Group.ThreeSee, kwBasety.SSL.Enums.EChoiceAnalyChart.Three6, kwBasety.SSL.Enums.EChoiceAnalyChart.Three7);
                case EGameTypeGroup.PK10:
                    return Chart(kwBasety.PK10.Enums.EChoiceAnalyChart_Group.OneSee, kwBasety.PK10.Enums.EChoiceAnalyChart.One,
                        kwBasety.PK10.Enums.EChoiceAnalyChart_Group.TwoSee, kwBasety.PK10.Enums.EChoiceAnalyChart.P1, kwBasety.PK10.Enums.EChoiceAnalyChart.P6,
                        kwBasety.PK10.Enums.EChoiceAnalyChart.P11, kwBasety.PK10.Enums.EChoiceAnalyChart.P12, kwBasety.PK10.Enums.EChoiceAnalyChart.QM,
                        kwBasety.PK10.Enums.EChoiceAnalyChart.InZXZH, kwBasety.PK10.Enums.EChoiceAnalyChart.SQH, kwBasety.PK10.Enums.EChoiceAnalyChart.WQH,
                        kwBasety.PK10.Enums.EChoiceAnalyChart_Group.FiveSee, kwBasety.PK10.Enums.EChoiceAnalyChart.Five);
                case EGameTypeGroup.C11X5:
                    return Chart(kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.OneSee, kwBasety.C11X5.Enums.EChoiceAnalyChart.One,
                        kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.TwoSee, kwBasety.C11X5.Enums.EChoiceAnalyChart.Two,
                        kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.ThreeSee, kwBasety.C11X5.Enums.EChoiceAnalyChart.Three,
                        kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.FourSee, kwBasety.C11X5.Enums.EChoiceAnalyChart.Four,
                        kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.FiveSee, kwBasety.C11X5.Enums.EChoiceAnalyChart.Five1, kwBasety.C11X5.Enums.EChoiceAnalyChart.Five2);
                case EGameTypeGroup.K3:
                    return Chart(kwBasety.K3.Enums.EChoiceAnalyChart_Group.OneSee, kwBasety.K3.Enums.EChoiceAnalyChart.One,
                        kwBasety.K3.Enums.EChoiceAnalyChart_Group.TwoSee, kwBasety.K3.Enums.EChoiceAnalyChart.Two,
                        kwBasety.K3.Enums.EChoiceAnalyChart_Group.ThreeSee, kwBasety.K3.Enums.EChoiceAnalyChart.Three6, kwBasety.K3.Enums.EChoiceAnalyChart.Three7);
                case EGameTypeGroup.KL10:
                    return Chart(kwBasety.KL10.Enums.EChoiceAnalyChart_Group.OneSee, kwBasety.KL10.Enums.EChoiceAnalyChart.One,
                        kwBasety.KL10.Enums.EChoiceAnalyChart_Group.TwoSee, kwBasety.KL10.Enums.EChoiceAnalyChart.Two,
                        kwBasety.KL10.Enums.EChoiceAnalyChart_Group.ThreeSee, kwBasety.KL10.Enums.EChoiceAnalyChart.Three,
                        kwBasety.KL10.Enums.EChoiceAnalyChart_Group.AllSee, kwBasety.KL10.Enums.EChoiceAnalyChart.ZST);
                // These groups list every chart value flat, under a group named by the game group.
                case EGameTypeGroup.KL8: return Items(group, All<kwBasety.KL8.Enums.EChoiceAnalyChart>());
                case EGameTypeGroup.XY28: return Items(group, All<kwBasety.XY28.Enums.EChoiceAnalyChart>());
                case EGameTypeGroup.LHC: return Items(group, All<kwBasety.LHC.Enums.EChoiceAnalyChart>());
                default: return new List<ListViewChoiceItem>();
            }
        }

        public List<ListViewChoiceItem> GetChoiceItemIndexTrend(EGameTypeGroup group)
        {
            return IndexItems(group);
        }

        public List<ListViewChoiceItem> GetChoiceItemIndexSum(EGameTypeGroup group)
        {
            return IndexItems(group);
        }

        /// <summary>
        /// 指标项：名称为 EChoiceIndex，组名为位置组（全部位置，超过三位时另加前三位）
        /// </summary>
        private static List<ListViewChoiceItem> IndexItems(EGameTypeGroup group)
        {
            int length = Length(group);
            // Length returns only 0, 3, 5, 7, 8, 10 or 20, and each nonzero value has a full-range
            // member. For 3 numbers the full range is already 第1至3位, so nothing is added twice.
            List<Enum> sets = length > 0 ? new List<Enum>() { Position(1, length) } : new List<Enum>();
            if (length > 3) sets.Add(Position(1, 3));
            // SSC gives 7 indexes under 第1至5位 and 7 more under 第1至3位, 14 items in all; K3 gives 7.
            return sets.SelectMany(a => Items(a, All<EChoiceIndex>())).ToList();
        }

        /// <summary>
        /// 各开奖位置（冷热与遗漏共用）
        /// </summary>
        public List<ListViewChoiceItem> GetChoiceItemPosition(EGameTypeGroup group)
        {
            return Items(group, Windows(Length(group), 1));
        }

        /// <summary>
        /// 新方案默认公式：号码池大小、半数的码数，及命中率达八成所需的期数
        /// </summary>
        public SFormulaTypeDefaultSetUp GetPlanFormulaDefaultSetUp(Enum choiceItemName)
        {
            // The pool size is the length of the first array from GetBaseNumberString(1) for the
            // stored group.
            int maxCount = App.AppCoreProject.GameTypeGroup.GetBaseNumberString(1)[0].Length;
            int codeCount = Math.Max(1, maxCount / 2);
            // hit is (codeCount / maxCount) raised to the number of positions given by
            // ToAnalyPosition.
            double hit = Math.Pow((double)codeCount / maxCount, choiceItemName.ToAnalyPosition().Count);
            // PlanCycle is the smallest n with (1 - hit)^n ≤ 0.2. Example: with a pool of 10 and 5
            // codes, one position gives hit 0.5 and ceil(2.32) = 3, and two positions give 0.25
            // and ceil(5.59) = 6.
            return new SFormulaTypeDefaultSetUp()
            {
                MaxCount = maxCount,
                CodeCount = codeCount,
                PlanCycle = (int)Math.Ceiling(Math.Log(0.2) / Math.Log(1 - hit)),
            };
        }

        /// <summary>
        /// 检测可投注的位置：定位玩法为各位（多选，默认全选），不定位为连续三位及全部位置（单选）
        /// </summary>
        public ListBoxBindingInfo GetPlanTestChoicePosition(EGameTypeGroup group, Enum choiceTestName)
        {
            int length = Length(group);
            // Only the three "One" test items count as locating; every other name gets the triples
            // list.
            bool location = choiceTestName.Equals(SscTest.One) || choiceTestName.Equals(Pk10Test.PK10One) || choiceTestName.Equals(C11x5Test.C11X5One);
            // Distinct drops the repeat when the full range is itself a triple, as with 3 numbers.
            // SSC yields 第1至3位, 第2至4位, 第3至5位 and 第1至5位, and SelectionMode is 1 for locating and 0
            // otherwise.
            List<ListBoxItemsSource> items = (location ? Windows(length, 1) : Windows(length, 3).Append(Position(1, length)).Distinct())
                .Select(a => new ListBoxItemsSource() { Name = a, IsCheck = location }).ToList();
            // The first entry is checked in both modes; a group with Length 0 yields no entries,
            // and this index then throws.
            items[0].IsCheck = true;
            return new ListBoxBindingInfo() { SelectionMode = location ? 1 : 0, ItemsSource = items };
        }

        /// <summary>
        /// 分割工具三个区的位置：各位、连续二位、连续三位
        /// </summary>
        public ListBoxBindingInfo GetSplitChoicePosition1(EGameTypeGroup group)
        {
            return SplitPositions(group, 1);
        }

        public ListBoxBindingInfo GetSplitChoicePosition2(EGameTypeGroup group)
        {
            return SplitPositions(group, 2);
        }

        public ListBoxBindingInfo GetSplitChoicePosition3(EGameTypeGroup group)
        {
            return SplitPositions(group, 3);
        }

        private static ListBoxBindingInfo SplitPositions(EGameTypeGroup group, int size)
        {
            // Only the first window starts checked: for SSC with size 2, that is 第1至2位 out of
            // four.
            List<ListBoxItemsSource> items = Windows(Length(group), size).Select((a, i) => new ListBoxItemsSource() { Name = a, IsCheck = i == 0 }).ToList();
            return new ListBoxBindingInfo() { SelectionMode = 1, ItemsSource = items };
        }

        /// <summary>
        /// 缩水工具的全部号码：时时彩、快3 可重号，时时彩、PK10 分位（直选），其余为组合
        /// </summary>
        public void FormatNarrowBinding(ENarrowToolType toolType)
        {
            List<string[]> space = new List<string[]>();
            if (toolType != ENarrowToolType.None && Enum.IsDefined(toolType))
            {
                // The group is the name before the first underscore. The size is the final
                // character of the second part, so it must be one digit. A name without an
                // underscore makes parts[1] throw.
                string[] parts = toolType.ToString().Split('_');
                EGameTypeGroup group = (EGameTypeGroup)Enum.Parse(typeof(EGameTypeGroup), parts[0]);
                int size = parts[1][parts[1].Length - 1] - '0';
                bool isLott = group != EGameTypeGroup.SSC && group != EGameTypeGroup.K3;
                bool isGroup = group != EGameTypeGroup.SSC && group != EGameTypeGroup.PK10;
                space = new CpApi().GetLotteryNumberList(isLott, isGroup, group.GetBaseNumberString(size));
            }
            // None, or an undefined value, still replaces NumberSpace with an empty list.
            App.NarrowToolProject.NumberSpace = space;
        }

        #endregion

        #region 号码处理

        /// <summary>
        /// DispelResource：source 去掉 resource 中的注；ordered 按位比较（直选），否则按组合比较（组选）
        /// </summary>
        public List<string[]> NarrowResourceHandle(ENarrowResourHandleType type, bool ordered, List<string[]> source, List<string[]> resource)
        {
            // Unordered keys sort the numbers ordinally before joining, so [3, 1, 2] and [1, 2, 3]
            // both become "1 2 3" and match; ordered keys keep them apart. type has no effect on
            // the result.
            Func<string[], string> key = a => string.Join(" ", ordered ? a : a.OrderBy(n => n, StringComparer.Ordinal));
            // The hash set gives constant-time lookups; source keeps its order and its own
            // duplicates.
            HashSet<string> dispel = new HashSet<string>(resource.Select(key));
            return source.Where(a => !dispel.Contains(key(a))).ToList();
        }

        /// <summary>
        /// 智能分割：按号码在最近 50 期的出现次数给每注打分，由高到低蛇形分到各组，各组冷热均衡
        /// </summary>
        public List<CLotterySplitItem> LotterySplit(List<string[]> source, int splitCount)
        {
            List<CLottDataItem> data = App.AppCoreProject.LotteryData;
            // A negative Skip count skips nothing, so with fewer than 50 draws all of them are
            // used. Distinct makes a number count once per draw, so heat maps each number to the
            // count of recent draws that contain it.
            Dictionary<int, int> heat = data.Skip(data.Count - 50).SelectMany(a => a.LottNumb.Distinct()).GroupBy(a => a).ToDictionary(a => a.Key, a => a.Count());
            // Bet numbers are parsed as integers, so "05" matches 5. Numbers absent from heat
            // score 0, and equal scores keep their source order.
            List<string[]> ranked = source.OrderByDescending(a => a.Sum(n => heat.GetValueOrDefault(int.Parse(n)))).ToList();
            // Rank i goes to column i % splitCount, reversed on odd rows. With 3 groups, ranks 0–2
            // go to groups 0, 1, 2, ranks 3–5 to 2, 1, 0, and rank 6 to 0. A splitCount of 0
            // returns an empty list.
            return SplitItems(Enumerable.Range(0, splitCount).Select(g => ranked.Where((a, i) => ((i / splitCount) % 2 == 0 ? i % splitCount : splitCount - 1 - i % splitCount) == g)));
        }

        /// <summary>
        /// 平均分割：按原顺序分为大小相差至多一注的连续段
        /// </summary>
        public List<CLotterySplitItem> LotteryAverage(List<string[]> source, int splitCount)
        {
            // Group g spans indexes g·N/n up to (g+1)·N/n with integer division, so 10 bets in 3
            // groups give sizes 3, 3 and 4 and use every bet once.
            return SplitItems(Enumerable.Range(0, splitCount).Select(g => source.Skip(g * source.Count / splitCount).Take((g + 1) * source.Count / splitCount - g * source.Count / splitCount)));
        }

        private static List<CLotterySplitItem> SplitItems(IEnumerable<IEnumerable<string[]>> groups)
        {
            return groups.Select(a => a.ToList()).Select((a, i) => new CLotterySplitItem() { Id = (i + 1).ToString(), NumberList = a, NumberCount = a.Count }).ToList();
        }

        /// <summary>
        /// 最近 count 期每期该组有几注按所选各位置组中奖（按位相同）
        /// </summary>
        public List<SChartResultData> LotterySplitChart(List<string[]> numbers, List<List<int>> positions, int count)
        {
            // Reads the draws stored by SetGameModel.
            List<CLottDataItem> data = App.AppCoreProject.LotteryData;
            // Takes the last count draws, or all of them when fewer exist. A bet counts for a
            // position set only if it has as many numbers as the set and each number equals the
            // draw's number at that index; an index past the draw's end is a miss. Counts are
            // summed over sets, so a bet matching two sets counts twice.
            return data.Skip(data.Count - count).Select(d => new SChartResultData()
            {
                Number = d.LottIssue,
                Name = d.LottIssue,
                CombinationCount = positions.Sum(p => numbers.Count(a => a.Length == p.Count && p.Select((x, i) => x < d.LottNumb.Count && d.LottNumb[x] == int.Parse(a[i])).All(b => b))),
            }).ToList();
        }

        #endregion
    }
}
