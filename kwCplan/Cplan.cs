/*
 * Backtests number-forecasting formulas against stored draws and turns the results into plan
 * tables, search results, settled bet records and send texts. A formula text becomes lag/offset
 * terms plus a constant. Forecast turns earlier draws into number sets, and Backtest walks forward
 * in cycles of up to PlanCycle issues. IndexFormulaSearch, DefaultFormulaSearch and FormulaSearch
 * all run GetPlay, then GetDraws, then Backtest, and DefaultFormulaSearch ends by calling
 * IndexFormulaSearch. Settlement reads cached bet numbers, matches them to draws by issue, and
 * NextIssue with DayIssueCount projects future issues. Every call reads
 * App.AppCoreProject.LotteryData afresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.Structs;
using kwCon;
using kwCpapi;
using SscChoiceItem = kwBasety.SSC.Enums.EChoicePlanTestItem;
using Pk10ChoiceItem = kwBasety.PK10.Enums.EChoicePlanTestItem;
using C11x5ChoiceItem = kwBasety.C11X5.Enums.EChoicePlanTestItem;

namespace kwCplan
{
    /// <summary>
    /// 方案表的一行（表格自动生成列，属性名即列名）
    /// </summary>
    public class CFormulaRow
    {
        /// <summary>
        /// Filled only by IndexFormulaSearch: an issue or an "A-B" range, the sets joined by " | ",
        /// the last covered draw, and the outcome text.
        /// </summary>
        public string 计划期号 { get; set; }
        public string 预测号码 { get; set; }
        public string 开奖号码 { get; set; }
        public string 中奖情况 { get; set; }
    }

    /// <summary>
    /// 方案计算：公式、搜索、方案检测和文本（不碰 WPF）；图片与发送见 Cplan.Windows.cs
    /// </summary>
    public partial class Cplan : ICplan
    {
        #region 公式模型
        /// <summary>
        /// 玩法：覆盖的开奖位置（ToAnalyPosition）、每位号码池、组选；IsLott = 两位号码（一注内不重复）
        /// </summary>
        private class Play
        {
            /// <summary>
            /// Indexes into a draw's LottNumb. GetPlay empties this when no pools come back, and
            /// that makes Backtest and Candidates yield nothing.
            /// </summary>
            public List<int> Positions;
            /// <summary>
            /// One pool per position. Forecast reads Pools[j] only for j below SetCount, so a group
            /// play uses only Pools[0]. Format takes its pad width from Pools[0][0].
            /// </summary>
            public List<string[]> Pools;
            public bool IsGroup, IsLott;
            /// <summary>组选预测一组号码，其它玩法每个位置一组</summary>
            public int SetCount { get { return IsGroup ? 1 : Positions.Count; } }
        }

        /// <summary>
        /// 公式（FormulaCode = "期.位+期.位+K"）：位置 j 的起始号 = (Σ 前“期”期第 (j+位) 个玩法位置的开奖号 + K) 对号码池取模，
        /// 从起始号起连取 CodeCount 个号码
        /// </summary>
        private class Formula
        {
            /// <summary>
            /// Each term is {lag, offset}; Parse enforces lag ≥ 1 and offset ≥ 0.
            /// </summary>
            public int[][] Terms;
            public int K;
            /// <summary>
            /// The furthest draw a forecast reaches back to. Backtest starts no earlier than this
            /// index, so draws[t - lag] stays in range.
            /// </summary>
            public int MaxLag { get { return Terms.Max(a => a[0]); } }
            /// <summary>
            /// Inverse of Parse: terms {1,0} and {2,1} with K 3 give "1.0+2.1+3".
            /// </summary>
            public override string ToString() { return string.Join("+", Terms.Select(a => a[0] + "." + a[1])) + "+" + K; }
            public static Formula Parse(string code)
            {
                // A null code becomes a single empty part and is rejected by the length check.
                string[] parts = (code ?? "").Split('+');
                int k;
                // The last part is K; fewer than two parts, a non-numeric K or a negative K gives
                // null.
                if (parts.Length < 2 || !int.TryParse(parts.Last(), out k) || k < 0) return null;
                int[][] terms = parts.Take(parts.Length - 1).Select(a => a.Split('.')).Select(a =>
                {
                    int lag, off;
                    return a.Length == 2 && int.TryParse(a[0], out lag) && int.TryParse(a[1], out off) && lag >= 1 && off >= 0 ? new[] { lag, off } : null;
                }).ToArray();
                // One bad term rejects the whole formula, so "1.0+x+3" gives null while "1.0+3"
                // parses.
                return terms.Contains(null) ? null : new Formula { Terms = terms, K = k };
            }
        }

        /// <summary>
        /// 一个计划周期：预测在 Start 期之前做出，投注 Start 起的 PlanCycle 期；Result 1 中、-1 挂、0 进行中（最后一行）
        /// </summary>
        private class Cycle
        {
            /// <summary>
            /// Start is an index into the filtered draw list. Tries counts the issues used, or for
            /// the open cycle the ordinal of the next issue to bet.
            /// </summary>
            public int Start, Tries, Result;
            public List<string[]> Sets;
        }

        private static Play GetPlay(EGameTypeGroup group, Enum choiceItem)
        {
            List<int> positions = choiceItem == null ? new List<int>() : choiceItem.ToAnalyPosition();
            // The pool list depends on the position count; an empty result clears Positions below
            // so the play counts as unusable.
            List<string[]> pools = group.GetBaseNumberString(positions.Count);
            return new Play
            {
                Positions = pools.Count == 0 ? new List<int>() : positions,
                Pools = pools,
                IsGroup = choiceItem != null && choiceItem.ToIsGroupNumberType(),
                IsLott = pools.Count > 0 && pools[0][0].Length > 1,
            };
        }

        /// <summary>当前开奖（旧→新），只取号码足够覆盖玩法位置的</summary>
        private static List<CLottDataItem> GetDraws(Play play)
        {
            // Positions {0,2,4} need five numbers. Shorter draws are dropped, so every index used
            // later refers to this filtered list, not to LotteryData.
            int need = play.Positions.Count == 0 ? 0 : play.Positions.Max() + 1;
            return App.AppCoreProject.LotteryData.Where(a => a.LottNumb != null && a.LottNumb.Count >= need).ToList();
        }

        private static string Format(int number, Play play)
        {
            // Pads to the pool's number width, e.g. 7 becomes "07" for a two-character pool, so
            // IsHit can compare against forecast strings.
            return number.ToString().PadLeft(play.Pools[0][0].Length, '0');
        }

        /// <summary>用第 t 期之前的开奖计算预测</summary>
        private static List<string[]> Forecast(List<CLottDataItem> draws, int t, Play play, Formula formula, int codeCount)
        {
            // Modulo n wraps the term offset around the play's positions.
            int n = play.Positions.Count;
            return Enumerable.Range(0, play.SetCount).Select(j =>
            {
                string[] pool = play.Pools[j];
                // Sums the raw drawn numbers, not their pool indexes. Term {1,2} with n 3 and j 2
                // reads draws[t-1] at Positions[1]. With K 3, drawn values 4 and 8 and a pool of
                // 10, start is 15 % 10 = 5.
                int start = (formula.K + formula.Terms.Sum(a => draws[t - a[0]].LottNumb[play.Positions[(j + a[1]) % n]])) % pool.Length;
                // codeCount is clamped to 1..pool length and wraps, so start 5 with three codes
                // takes pool[5], pool[6] and pool[7].
                return Enumerable.Range(0, Math.Min(Math.Max(codeCount, 1), pool.Length)).Select(s => pool[(start + s) % pool.Length]).ToArray();
            }).ToList();
        }

        /// <summary>定位/直选：每个位置的开奖号都在该位预测中；组选：所有位置的开奖号都在预测中</summary>
        private static bool IsHit(CLottDataItem draw, Play play, List<string[]> sets)
        {
            // A group play checks every position against sets[0]; other plays check position j
            // against set j.
            return play.Positions.Select((p, j) => sets[play.IsGroup ? 0 : j].Contains(Format(draw.LottNumb[p], play))).All(a => a);
        }

        /// <summary>在最近 analyCount 期上回测公式；最后一行为进行中的预测</summary>
        private static List<Cycle> Backtest(List<CLottDataItem> draws, Play play, Formula formula, int codeCount, int planCycle, int analyCount)
        {
            List<Cycle> cycles = new List<Cycle>();
            // No cycles when the formula did not parse, the play has no positions, or there are
            // fewer draws than MaxLag.
            if (formula == null || play.Positions.Count == 0 || draws.Count < formula.MaxLag) return cycles;
            // With 100 draws, analyCount 30 and MaxLag 2, testing starts at index 70.
            int t = Math.Max(formula.MaxLag, draws.Count - analyCount);
            while (true)
            {
                // The forecast comes only from draws before t and is kept for the whole cycle.
                Cycle cycle = new Cycle { Start = t, Sets = Forecast(draws, t, play, formula, codeCount) };
                cycles.Add(cycle);
                for (cycle.Tries = 1; ; cycle.Tries++)
                {
                    int index = t + cycle.Tries - 1;
                    // Running out of draws is the only exit. It happens inside a cycle whose
                    // Result is still 0, so a non-empty list always ends with the open cycle.
                    if (index >= draws.Count) return cycles;
                    // The hit check comes before the cycle limit. With planCycle 3, a hit on the
                    // third try still counts as 1, and a planCycle of 0 or less ends after one
                    // try.
                    if (IsHit(draws[index], play, cycle.Sets)) { cycle.Result = 1; break; }
                    if (cycle.Tries >= planCycle) { cycle.Result = -1; break; }
                }
                // The next cycle starts right after the last issue used, so cycles never overlap.
                t += cycle.Tries;
            }
        }

        /// <summary>候选公式：一项或两项（前 1..5 期、玩法内各相邻位置）加常数 0..号码数-1</summary>
        private static IEnumerable<Formula> Candidates(Play play)
        {
            if (play.Positions.Count == 0) return Enumerable.Empty<Formula>();
            // Five lags times every position offset, e.g. 5 terms for one position.
            int[][] terms = (from lag in Enumerable.Range(1, 5) from off in Enumerable.Range(0, play.Positions.Count) select new[] { lag, off }).ToArray();
            IEnumerable<int[][]> termSets = terms.Select(a => new[] { a })
                .Concat(from a in Enumerable.Range(0, terms.Length) from b in Enumerable.Range(a, terms.Length - a) select new[] { terms[a], terms[b] });
            // Each term set is tried with every K from 0 to the pool size minus 1, so one position
            // and a 10-number pool give 200 formulas. Enumeration is lazy, so the searches can
            // stop early.
            return from t in termSets from k in Enumerable.Range(0, play.Pools[0].Length) select new Formula { Terms = t, K = k };
        }

        /// <summary>搜索规则：分析期内至少中一次且没有挂</summary>
        private static bool IsKept(List<Cycle> cycles)
        {
            // The open last cycle (Result 0) counts neither for nor against.
            return cycles.Any(a => a.Result == 1) && cycles.All(a => a.Result != -1);
        }

        /// <summary>一组号码一项；多位置时每位一项（单字符号码相连，否则空格分隔）</summary>
        private static List<string> ForecastValue(List<string[]> sets)
        {
            // A single set {"1","2"} gives ["1","2"]; sets {"1","2"} and {"03","04"} give
            // ["12","03 04"].
            return sets.Count == 1 ? sets[0].ToList() : sets.Select(a => a.All(n => n.Length <= 1) ? string.Concat(a) : string.Join(" ", a)).ToList();
        }

        /// <summary>下标 index 的期号；超出已开奖的按期号规则往后推</summary>
        private static string IssueAt(List<CLottDataItem> draws, int index, int dayCount)
        {
            if (index < draws.Count) return draws[index].LottIssue;
            string issue = draws.Last().LottIssue;
            // Steps NextIssue once per index past the end; Count + 1 takes two steps from the last
            // issue.
            for (int i = draws.Count; i <= index; i++) issue = NextIssue(issue, dayCount);
            return issue;
        }
        #endregion

        #region 方案投注
        /// <summary>
        /// 按当前公式重算方案：表格行、每行预测（最后一行 = 进行中的预测）、当前预测的全部投注
        /// </summary>
        public void IndexFormulaSearch(EGameTypeGroup group, PlanItem plan)
        {
            Play play = GetPlay(group, plan.ChoiceItemName);
            List<CLottDataItem> draws = GetDraws(play);
            // An out-of-range FormulaIndex means no formula, which yields empty tables and an
            // empty bet list.
            CFormulaItem item = plan.FormulaIndex >= 0 && plan.FormulaIndex < plan.FormulaItems.Count ? plan.FormulaItems[plan.FormulaIndex] : null;
            List<Cycle> cycles = Backtest(draws, play, item == null ? null : Formula.Parse(item.FormulaCode), plan.CodeCount, plan.PlanCycle, plan.AnalyIssueCount);
            // DayIssueCount reads draws.Last(), so it runs only when cycles exist, which implies
            // draws exist.
            int dayCount = cycles.Count == 0 ? 0 : DayIssueCount(draws);

            plan.NowFormulaDispaly = cycles.Select(c =>
            {
                // For closed cycles this is the last issue tried. For the open cycle it is the
                // full planned span, e.g. Start 95 with PlanCycle 3 gives 97, which IssueAt may
                // project past the known draws.
                int last = c.Start + (c.Result == 0 ? Math.Max(plan.PlanCycle, 1) : c.Tries) - 1;
                return new CFormulaRow
                {
                    计划期号 = IssueAt(draws, c.Start, dayCount) + (last > c.Start ? "-" + IssueAt(draws, last, dayCount) : ""),
                    预测号码 = string.Join(" | ", c.Sets.Select(a => string.Join(" ", a))),
                    开奖号码 = c.Result == 0 ? "" : string.Join(" ", play.Positions.Select(p => Format(draws[last].LottNumb[p], play))),
                    中奖情况 = c.Result == 1 ? "中 " + c.Tries : c.Result == -1 ? "挂" : "预计投注 " + c.Tries,
                };
            }).ToList();
            // Runs parallel to the rows; FormulaInterfaceFormatText reads its last item as the
            // current bet.
            plan.NowFormulaData = cycles.Select(c => new CFormulaDataItem { Index = c.Tries, ForecastValue = ForecastValue(c.Sets) }).ToList();

            Cycle open = cycles.LastOrDefault();
            plan.AutoGroupResult = new CAutoGroupResult
            {
                IsLott = play.IsLott,
                isGroupNumb = play.IsGroup,
                CodeLength = play.Positions.Count,
                ResultList = open == null ? new List<string[]>() : new CpApi().GetLotteryNumberList(play.IsLott, play.IsGroup,
                    play.IsGroup ? play.Positions.Select(a => open.Sets[0]).ToList() : open.Sets),
            };
        }

        /// <summary>
        /// 新方案页的默认公式：取第一个不挂的候选（没有则挂得最少的），写入该公式项，再按 IndexFormulaSearch 计算（工作线程，不碰 WPF）
        /// </summary>
        public void DefaultFormulaSearch(EGameTypeGroup group, PlanItem plan)
        {
            // FormulaIndex must point at an existing item; unlike IndexFormulaSearch, nothing
            // checks its range here.
            CFormulaItem item = plan.FormulaItems[plan.FormulaIndex];
            Play play = GetPlay(group, plan.ChoiceItemName);
            List<CLottDataItem> draws = GetDraws(play);
            Formula best = null;
            List<Cycle> bestCycles = null;
            foreach (Formula formula in Candidates(play))
            {
                List<Cycle> cycles = Backtest(draws, play, formula, plan.CodeCount, plan.PlanCycle, plan.AnalyIssueCount);
                // Replaces the best on the first candidate, on a kept result, or on strictly fewer
                // misses, so ties keep the earlier candidate.
                if (best == null || IsKept(cycles) || cycles.Count(a => a.Result == -1) < bestCycles.Count(a => a.Result == -1))
                {
                    best = formula;
                    bestCycles = cycles;
                }
                if (IsKept(cycles)) break;
            }
            if (best != null)
            {
                item.Guid = Guid.NewGuid().ToString("N");
                item.FormulaCode = best.ToString();
                // The first cycle's start issue, or null when there are no cycles or that cycle
                // starts past the data.
                item.StartIssue = bestCycles.Count >= 1 && bestCycles[0].Start < draws.Count ? draws[bestCycles[0].Start].LottIssue : null;
            }
            // Recomputes the tables with the chosen formula; with no candidates the item is left
            // as it was.
            IndexFormulaSearch(group, plan);
        }

        /// <summary>
        /// 公式搜索（工作线程）：回测所有候选公式，保留符合规则的，直到候选用完或 SearchState 被置为 false
        /// </summary>
        public void FormulaSearch(EGameTypeGroup group, MenuPlanSearch search)
        {
            // Set at the start so a caller can stop the search by clearing the flag; it is checked
            // before each candidate.
            search.SearchState = true;
            Play play = GetPlay(group, search.ChoiceItemName);
            List<CLottDataItem> draws = GetDraws(play);
            List<List<string[]>> forecasts = new List<List<string[]>>();
            foreach (Formula formula in Candidates(play))
            {
                if (!search.SearchState) break;
                List<Cycle> cycles = Backtest(draws, play, formula, search.CodeCount, search.PlanCycle, search.AnalyIssueCount);
                if (!IsKept(cycles)) continue;
                // A kept result has a hit, so cycles is non-empty, and its last cycle holds the
                // current forecast.
                forecasts.Add(cycles.Last().Sets);
                search.SearchResult.Add(new SSearchResultItem
                {
                    Guid = Guid.NewGuid().ToString("N"),
                    StartIssue = draws[cycles[0].Start].LottIssue,
                    FormulaCode = formula.ToString(),
                    ForecastValue = ForecastValue(cycles.Last().Sets),
                });
                // Updated after each addition so progress can be read while the search runs.
                search.SearchResultCount = search.SearchResult.Count;
            }
            // 预测汇总：每个位置的号码按被多少个结果预测排序，如 "3(12) 5(10)"
            search.ForecastSum = forecasts.Count == 0 ? "" : string.Join(" | ", Enumerable.Range(0, play.SetCount).Select(j => string.Join(" ",
                forecasts.SelectMany(a => a[j]).GroupBy(a => a).OrderByDescending(a => a.Count()).ThenBy(a => a.Key).Select(a => a.Key + "(" + a.Count() + ")"))));
            // Cleared on both completion and a requested stop.
            search.SearchState = false;
        }

        /// <summary>
        /// 每个方案一行，格式同 MenuWin/DisAllPlan.xaml.cs；还没有预测的方案略过
        /// </summary>
        public List<string> FormulaInterfaceFormatText(EGameTypeGroup group, List<PlanItem> plans)
        {
            List<string> texts = new List<string>();
            var gameType = App.AppCoreProject.GameType.ToDescription();
            foreach (PlanItem nowPlan in plans)
            {
                CFormulaDataItem last = nowPlan.NowFormulaData == null ? null : nowPlan.NowFormulaData.LastOrDefault();
                // Plans that have not been computed, or that have no cycles, produce no line.
                if (last == null) continue;
                var forecastEqual = nowPlan.IsSure ? "确定预期" : "推荐预期";
                var strText = $"{gameType} {nowPlan.TitleName}-{forecastEqual}-{nowPlan.CodeCount} {(nowPlan.PlanCycle)}期计划";
                // Index is the open cycle's Tries, the ordinal of the next issue to bet.
                strText += "-(预计投注 " + last.Index + ")";
                string splitText = kwBasety.SSC.Enums.EChoiceItemList_Group.信用三球.Equals(nowPlan.ChoiceItemGroupName) ? ">>" : "_";
                strText += string.Join(splitText, last.ForecastValue);
                // Each entry ends with a newline, so FormulaFormatSendText only needs to
                // concatenate them.
                texts.Add(strText + Environment.NewLine);
            }
            return texts;
        }

        public string FormulaFormatSendText(EGameTypeGroup group, List<PlanItem> plans)
        {
            return string.Concat(FormulaInterfaceFormatText(group, plans));
        }
        #endregion

        #region 方案检测
        /// <summary>
        /// 一条记录的结算：State 1 中（Row = 第几期）、-1 挂、0 等待开奖；Stake = 已开奖各期的累计投注
        /// </summary>
        private class Settlement
        {
            public int State, Row;
            public double Stake, Bonus;
        }

        /// <summary>注金单位，同 PlanCycleOk.xaml.cs：元 1、角 0.1、分 0.01</summary>
        private static double BonusUnit(EBonusType bonusType)
        {
            // Any other bonus type gives 0, which makes both stake and bonus 0.
            return bonusType == EBonusType.元 ? 1.0 : bonusType == EBonusType.角 ? 0.1 : bonusType == EBonusType.分 ? 0.01 : 0.0;
        }

        /// <summary>该检测玩法投注 2 元的奖金（BonusSetUps），没有设置为 0</summary>
        private static double Bonus(Enum testType)
        {
            // The first setup whose ChoiceTestName equals the test type.
            CBonusSetUp setUp = App.PlanTestProject.BonusSetUps.FirstOrDefault(a => testType.Equals(a.ChoiceTestName));
            return setUp == null ? 0 : setUp.Bonus;
        }

        /// <summary>
        /// 一期开奖的中奖注数：定位胆按位置比对该位的号码；不定位按号码出现在所选位置；其它为整注比对（组选不计顺序）
        /// </summary>
        private static int Hits(CBettingItem item, List<int[]> resource, List<int> draw)
        {
            Enum type = item.PlanTestType;
            // Each of these checks one value for each of the three game families.
            bool location = type.Equals(SscChoiceItem.One) || type.Equals(Pk10ChoiceItem.PK10One) || type.Equals(C11x5ChoiceItem.C11X5One);
            bool noLocation = type.Equals(SscChoiceItem.Two) || type.Equals(Pk10ChoiceItem.PK10Six) || type.Equals(C11x5ChoiceItem.C11X5Two);
            int hits = 0;
            foreach (Enum position in item.BettingPositions)
            {
                List<int> positions = position.ToAnalyPosition().Where(a => a < draw.Count).ToList();
                List<int> drawn = positions.Select(a => draw[a]).ToList();
                if (location)
                    hits += positions.Count(a => a < resource.Count && resource[a].Contains(draw[a]));
                else if (noLocation)
                    hits += resource.Count == 0 ? 0 : resource[0].Distinct().Count(a => drawn.Contains(a));
                else
                    hits += resource.Count(a => type.ToIsGroupNumberType() ? a.OrderBy(n => n).SequenceEqual(drawn.OrderBy(n => n)) : a.SequenceEqual(drawn));
            }
            return hits;
        }

        /// <summary>按缓存的号码逐期比对开奖，第一期中奖即结束</summary>
        private static Settlement Settle(CBettingItem item, Dictionary<string, CLottDataItem> draws)
        {
            Settlement settlement = new Settlement();
            List<int[]> resource = new CacheInfo().ReadPlanTestCacheFile(item.BettingDataFilePath)
                .Select(a => a.Select(n => { int v; return int.TryParse(n, out v) ? v : -1; }).ToArray()).ToList();
            double bonus = Bonus(item.PlanTestType) * BonusUnit(item.BonusType);
            foreach (CBettingContent row in item.BettingTestInfo)
            {
                CLottDataItem draw;
                // The first row with no draw yet stops settlement: State stays 0 and Stake covers
                // the rows already drawn.
                if (!draws.TryGetValue(row.PlanIssue, out draw)) return settlement;
                settlement.Row++;
                // MoneySum is already cumulative, so it replaces the stake rather than adding to
                // it.
                settlement.Stake = row.MoneySum;
                int hits = Hits(item, resource, draw.LottNumb);
                if (hits >= 1)
                {
                    settlement.State = 1;
                    // Two hits at a per-bet bonus of 19.5 and multiple 4 give 156.
                    settlement.Bonus = hits * bonus * row.PlanMultiple;
                    return settlement;
                }
            }
            // Every row was drawn with no hit; an empty row list also ends here, with stake 0.
            settlement.State = -1;
            return settlement;
        }

        private static Dictionary<string, CLottDataItem> DrawsByIssue()
        {
            Dictionary<string, CLottDataItem> draws = new Dictionary<string, CLottDataItem>();
            // A repeated issue keeps the later draw.
            foreach (CLottDataItem draw in App.AppCoreProject.LotteryData) draws[draw.LottIssue] = draw;
            return draws;
        }

        /// <summary>
        /// 结算每条未完成的记录：中奖 = 奖金 − 累计投注，最后一期未中 = −累计投注，其余等待（盈亏为已开奖期的投注）；不增删 BettingTestList
        /// </summary>
        public void TestingPlanBonus(EGameTypeGroup group, PlanTestItem planTestItem)
        {
            Dictionary<string, CLottDataItem> draws = DrawsByIssue();
            foreach (CBettingItem item in planTestItem.BettingTestList.Where(a => !a.IsTestComplete))
            {
                // Records still waiting stay incomplete, so the next call settles them again
                // against newer draws.
                Settlement settlement = Settle(item, draws);
                item.WinOrLossMoney = settlement.Bonus - settlement.Stake;
                item.IsTestComplete = settlement.State != 0;
            }
        }

        /// <summary>
        /// 最后一期之后的 cycleCount 期倍投计划：倍数按 LotteryCalc.xaml.cs 的盈利倍投（目标盈利 0，即中一注收回累计投注），
        /// 注金按 PlanCycleOk.xaml.cs 的公式
        /// </summary>
        public void BirthBettingCycle(EGameType gameType, PlanTestItem planTestItem, int cycleCount)
        {
            List<CLottDataItem> draws = App.AppCoreProject.LotteryData;
            // Cleared before the empty check, so no draws leaves an empty plan.
            planTestItem.PlanCycleCache.Clear();
            if (draws.Count == 0) return;
            double unit = BonusUnit(planTestItem.BonusType);
            // Cost of one issue at multiple 1: bet count × unit × 2 × number of tested positions.
            double oneCost = planTestItem.ResourceDataCount * unit * 2.0 * planTestItem.TestPositionList.Count;
            double oneBonus = Bonus(planTestItem.ChoiceTestName) * unit;
            int dayCount = DayIssueCount(draws);
            string issue = draws.Last().LottIssue;
            double multiple = 1, moneySum = 0;
            for (int i = 0; i < cycleCount; i++)
            {
                issue = NextIssue(issue, dayCount);
                // 不低于上期的最小整数倍 m，使 m×奖金 − (累计 + m×注金) ≥ 0；收不回或累计到 100 万时不再加倍
                if (oneBonus > oneCost)
                {
                    // Bonus 19.5, cost 10 and sum 30 give 30 / 9.5 ≈ 3.16, rounded up to 4. The
                    // epsilon stops an exact ratio such as 19 / 9.5 from rounding up to 3.
                    double m = Math.Max(multiple, Math.Ceiling(moneySum / (oneBonus - oneCost) - 1e-9));
                    // Past the cap the previous multiple is kept. When the bonus does not exceed
                    // the cost, the multiple stays 1 throughout.
                    if (moneySum + m * oneCost < 1000000) multiple = m;
                }
                double money = oneCost * multiple;
                moneySum += money;
                planTestItem.PlanCycleCache.Add(new CBettingContent { PlanIssue = issue, PlanMultiple = multiple, Money = money, MoneySum = moneySum });
            }
        }

        /// <summary>期号 yyyyMMdd + [分隔符] + 当天序号</summary>
        private static readonly Regex DateIssue = new Regex(@"^(\d{8})(\D?)(\d+)$");

        private static bool ParseIssue(string issue, out DateTime day, out Match match)
        {
            match = DateIssue.Match(issue ?? "");
            // True only when the pattern matches and the date parses; match is set either way.
            return DateTime.TryParseExact(match.Success ? match.Groups[1].Value : "", "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day);
        }

        /// <summary>每天的期数：最后一天之前各天出现过的最大序号；没有更早的天则为 0（不换日）</summary>
        private static int DayIssueCount(List<CLottDataItem> draws)
        {
            DateTime lastDay;
            Match match;
            if (!ParseIssue(draws.Last().LottIssue, out lastDay, out match)) return 0;
            // Earlier days that reached sequence 120, with the last day at 45, give 120. Last-day
            // entries count as 0.
            return draws.Select(a => ParseIssue(a.LottIssue, out DateTime day, out Match m) && day < lastDay ? int.Parse(m.Groups[3].Value) : 0).Max();
        }

        /// <summary>下一期：日期期号加 1，超过每天期数换到下一天第 1 期；流水期号加 1（位数不变）</summary>
        private static string NextIssue(string issue, int dayCount)
        {
            DateTime day;
            Match match;
            // Non-date issues are treated as counters, e.g. "0099" becomes "0100".
            if (!ParseIssue(issue, out day, out match)) return (long.Parse(issue) + 1).ToString().PadLeft(issue.Length, '0');
            int seq = int.Parse(match.Groups[3].Value) + 1;
            // With dayCount 0 the sequence keeps growing within the same day.
            if (dayCount > 0 && seq > dayCount)
            {
                day = day.AddDays(1);
                seq = 1;
            }
            // Keeps the separator and sequence width; with dayCount 120, sequence "120" rolls to
            // the next day as "001".
            return day.ToString("yyyyMMdd") + match.Groups[2].Value + seq.ToString().PadLeft(match.Groups[3].Length, '0');
        }

        /// <summary>
        /// 方案检测发送文本：每条记录（时间、玩法、位置、注数、期号、结果、投注、奖金、盈亏）以 EPublic.Line 分隔，最后为汇总；没有记录为空
        /// </summary>
        public string TestingFormatSendText(EGameTypeGroup group, List<PlanTestItem> plans)
        {
            string line = string.Concat(Enumerable.Repeat(EPublic.Line, 30));
            Dictionary<string, CLottDataItem> draws = DrawsByIssue();
            StringBuilder text = new StringBuilder();
            List<Settlement> all = new List<Settlement>();
            // Every record, finished or not, is settled again from the current draws.
            foreach (CBettingItem item in plans.SelectMany(a => a.BettingTestList))
            {
                Settlement s = Settle(item, draws);
                all.Add(s);
                text.AppendLine($"{item.WriteDateTime} {item.PlanTestType.ToDescription()} {string.Join(",", item.BettingPositions.Select(a => a.ToDescription()))} {item.BettingDataCount}注");
                // Each record is expected to have at least one betting row.
                text.AppendLine($"{item.BettingTestInfo.First().PlanIssue}-{item.BettingTestInfo.Last().PlanIssue}期 倍数{string.Join(",", item.BettingTestInfo.Select(a => a.PlanMultiple))}");
                text.AppendLine($"{(s.State == 1 ? "中 " + s.Row : s.State == -1 ? "挂" : "等待开奖")} 投注{s.Stake:0.##} 奖金{s.Bonus:0.##} 盈亏{s.Bonus - s.Stake:0.##}");
                text.AppendLine(line);
            }
            if (all.Count == 0) return "";
            int hit = all.Count(a => a.State == 1), miss = all.Count(a => a.State == -1);
            // The hit rate counts only finished records: 3 hits and 1 miss show 75%, and it is 0
            // when none are finished.
            text.AppendLine($"共{all.Count}条 中{hit} 挂{miss} 等待{all.Count - hit - miss} 命中率{(hit + miss == 0 ? 0 : (double)hit / (hit + miss)):P0}");
            text.AppendLine($"投注{all.Sum(a => a.Stake):0.##} 奖金{all.Sum(a => a.Bonus):0.##} 盈亏{all.Sum(a => a.Bonus - a.Stake):0.##}");
            return text.ToString();
        }
        #endregion
    }
}
