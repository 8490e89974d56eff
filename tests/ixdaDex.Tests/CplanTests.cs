/*
 * Drives kwCplan through static App state on SSC draws made from fixed seeds, and checks the
 * results against rules recomputed from those draws. A plan is a PlanItem with one formula.
 * IndexFormulaSearch fills its rows, forecast data and bet list, and FormulaSearch fills a
 * MenuPlanSearch with formulas that the tests then replay as plans. On the plan test path,
 * BirthBettingCycle builds the stake rows of a PlanTestItem, a CBettingItem record copies those
 * rows, and TestingPlanBonus later settles the records against newly added draws. Each test sets
 * App.AppCoreProject.LotteryData first, because the calls read the draws from there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.Structs;
using kwCon;
using kwCore;
using kwCplan;
using Xunit;
using SscChoiceItem = kwBasety.SSC.Enums.EChoicePlanTestItem;

namespace ixdaDex.Tests
{
    /// <summary>
    /// kwCplan: the plan rows and forecast, the formula search, the bet cycle, the plan test settlement and the send text.
    /// </summary>
    public class CplanTests
    {
        /// <summary>SSC draws "yyyyMMdd" + NNN from a fixed seed, oldest first.</summary>
        private static List<CLottDataItem> Draws(string day, int count, int seed)
        {
            // A fixed seed gives the same digits on every run of the same runtime, so the
            // expectations that depend on which formulas hit stay stable.
            Random random = new Random(seed);
            // Each issue is the day followed by 001, 002 and so on, and each draw holds five
            // digits from 0 to 9.
            return Enumerable.Range(1, count).Select(i => new CLottDataItem
            {
                LottIssue = day + i.ToString("000"),
                LottNumb = Enumerable.Range(0, 5).Select(a => random.Next(10)).ToList(),
            }).ToList();
        }

        /// <summary>A plan tab as ViewPlan/MainPanel opens it from the SSC menu, with one formula as SearchFormula adds it.</summary>
        private static PlanItem Plan(ListViewChoiceItem select, string formulaCode, int codeCount, int planCycle, int analyIssueCount)
        {
            // The plan copies the play's name, group and IsSure; the send text turns IsSure into
            // 确定预期 or 推荐预期.
            PlanItem plan = new PlanItem { TitleName = "t", ChoiceItemName = select.Name, ChoiceItemGroupName = select.GroupItem.GroupName, IsSure = select.IsSure };
            plan.FormulaItems.Add(new CFormulaItem { FormulaName = "f", FormulaCode = formulaCode, AnalyIssueCount = analyIssueCount, CodeCount = codeCount, PlanCycle = planCycle });
            plan.AnalyIssueCount = analyIssueCount;
            plan.CodeCount = codeCount;
            plan.PlanCycle = planCycle;
            return plan;
        }

        private static ListViewChoiceItem TwoPositionPlay()
        {
            // Takes the first SSC play that covers exactly two positions and is not a group play,
            // so its bets are ordered with one digit set per position.
            return ((ICore)new CoreMeth()).GetChoiceItemList(EGameTypeGroup.SSC).First(a => a.Name.ToAnalyPosition().Count == 2 && !a.Name.ToIsGroupNumberType());
        }

        [Fact]
        public void IndexFormulaSearchRowsAgreeWithTheDrawsAndEndInAnOpenForecast()
        {
            List<CLottDataItem> draws = Draws("20240101", 60, 7);
            App.AppCoreProject.GameType = EGameType.SSC;
            App.AppCoreProject.LotteryData = draws;
            ListViewChoiceItem select = TwoPositionPlay();
            List<int> positions = select.Name.ToAnalyPosition();
            // Three numbers per position, cycles of three issues, over the last 30 draws; the
            // formula string is passed on as it stands.
            PlanItem plan = Plan(select, "1.0+2.1+3", 3, 3, 30);

            // Fills NowFormulaDispaly with one row per cycle, NowFormulaData with the forecasts,
            // and AutoGroupResult with the bets of the open forecast.
            new Cplan().IndexFormulaSearch(EGameTypeGroup.SSC, plan);

            List<CFormulaRow> rows = plan.NowFormulaDispaly.Cast<CFormulaRow>().ToList();
            Assert.Contains(rows, a => a.中奖情况.StartsWith("中"));
            Assert.Contains(rows, a => a.中奖情况 == "挂");
            // With 60 draws and 30 analysed, the first cycle starts at draws[30], issue
            // 20240101031.
            int next = draws.Count - 30;
            foreach (CFormulaRow row in rows.Take(rows.Count - 1))
            {
                // Each cycle starts right after the previous one and only its last issue may hit.
                string[] range = row.计划期号.Split('-');
                Assert.Equal(draws[next].LottIssue, range[0]);
                int last = draws.FindIndex(a => a.LottIssue == range.Last());
                List<string[]> sets = row.预测号码.Split(" | ").Select(a => a.Split(' ')).ToList();
                // A draw hits when, at each of the two positions, its digit is in that position's
                // set from the row's 预测号码, where sets are separated by " | ".
                List<bool> hits = draws.Skip(next).Take(last - next + 1)
                    .Select(d => positions.Select((p, j) => sets[j].Contains(d.LottNumb[p].ToString())).All(a => a)).ToList();
                // A cycle ends at its first hit, written as 中 plus the number of issues it took (a
                // hit on the second issue gives "中 2"), or after three misses, written as 挂.
                Assert.Equal(hits.Last() ? "中 " + hits.Count : "挂", row.中奖情况);
                Assert.DoesNotContain(true, hits.Take(hits.Count - 1));
                if (!hits.Last()) Assert.Equal(3, hits.Count);
                next = last + 1;
            }
            // The open cycle: the next issue is not drawn yet, 3 numbers for each of the 2 positions, 9 direct bets.
            Assert.Equal("预计投注 " + (draws.Count - next + 1), rows.Last().中奖情况);
            // Index is the issue of the open cycle that the forecast is for. For example, if the
            // last closed cycle ended at draws[58], next is 59 and the forecast is for issue 60 −
            // 59 + 1 = 2 of the cycle.
            CFormulaDataItem open = plan.NowFormulaData.Last();
            Assert.Equal(draws.Count - next + 1, open.Index);
            Assert.Equal(new[] { 3, 3 }, open.ForecastValue.Select(a => a.Length));
            // The nine bets are the 3 × 3 ordered pairs drawn from the two position sets.
            Assert.Equal(9, plan.AutoGroupResult.ResultList.Count);
            // The text holds the game name, the title, 确定预期 or 推荐预期 by IsSure, "-3 3期计划-" (both
            // settings are 3 here), the open state and the forecast joined by "_", and ends with a
            // newline.
            Assert.Equal($"时时彩 t-{(select.IsSure ? "确定预期" : "推荐预期")}-3 3期计划-(预计投注 {open.Index}){string.Join("_", open.ForecastValue)}{Environment.NewLine}",
                new Cplan().FormulaFormatSendText(EGameTypeGroup.SSC, new List<PlanItem> { plan }));
        }

        [Fact]
        public void FormulaSearchKeepsOnlyFormulasWithoutMissAndStopsWhenSearchStateTurnsFalse()
        {
            App.AppCoreProject.LotteryData = Draws("20240101", 60, 11);
            ListViewChoiceItem select = TwoPositionPlay();
            // Five numbers per position, three-issue cycles and 20 analysed draws; the search
            // tries formulas itself, so no FormulaCode is given.
            MenuPlanSearch search = new MenuPlanSearch { ChoiceItemName = select.Name, ChoiceItemGroupName = select.GroupItem.GroupName, IsSure = select.IsSure, CodeCount = 5, PlanCycle = 3, AnalyIssueCount = 20 };

            ((ICplan)new Cplan()).FormulaSearch(EGameTypeGroup.SSC, search);

            // The seed 11 draws yield at least two formulas, and SearchResultCount and ForecastSum
            // are filled along with the list.
            Assert.True(search.SearchResult.Count >= 2);
            Assert.Equal(search.SearchResult.Count, search.SearchResultCount);
            Assert.False(string.IsNullOrEmpty(search.ForecastSum));
            foreach (SSearchResultItem result in search.SearchResult)
            {
                // Added as SearchFormula adds it, the formula's plan has a hit and no miss.
                PlanItem plan = Plan(select, result.FormulaCode, search.CodeCount, search.PlanCycle, search.AnalyIssueCount);
                new Cplan().IndexFormulaSearch(EGameTypeGroup.SSC, plan);
                List<CFormulaRow> rows = plan.NowFormulaDispaly.Cast<CFormulaRow>().ToList();
                Assert.Contains(rows, a => a.中奖情况.StartsWith("中"));
                Assert.DoesNotContain(rows, a => a.中奖情况 == "挂");
                // The open forecast of the replayed plan equals the one the search stored for that
                // formula.
                Assert.Equal(result.ForecastValue, plan.NowFormulaData.Last().ForecastValue);
            }

            // The Stop button sets SearchState false: here as soon as the first result comes in.
            int all = search.SearchResult.Count;
            // The list is cleared before the handler is attached, so the clearing itself does not
            // turn SearchState off.
            search.SearchResult.Clear();
            // The first result added stops the search. For Single to hold, FormulaSearch has to
            // check SearchState between results.
            search.SearchResult.CollectionChanged += (s, e) => search.SearchState = false;
            ((ICplan)new Cplan()).FormulaSearch(EGameTypeGroup.SSC, search);
            Assert.Single(search.SearchResult);
            // The full run found more than one result, which shows the single result came from
            // stopping and not from there being only one formula.
            Assert.True(all > 1);
        }

        /// <summary>The test tab's SSC 定位胆 input: 7 picked at the first position, bet on it, 元, prize 19.5.</summary>
        private static PlanTestItem LocationTest(string pick)
        {
            // BonusSetUps lives in shared App state; this table holds one entry, a prize of 19.5
            // for SscChoiceItem.One, which the stake and settlement checks below rely on.
            App.PlanTestProject.BonusSetUps = new List<CBonusSetUp> { new CBonusSetUp { ChoiceTestName = SscChoiceItem.One, Bonus = 19.5 } };
            // The play's position list is filtered down to the item that covers position 0 alone.
            ListBoxBindingInfo positions = new CoreMeth().GetPlanTestChoicePosition(EGameTypeGroup.SSC, SscChoiceItem.One);
            // ResourceData has one row per position: the pick at the first and EPublic.Line at the
            // other four. ResourceDataCount 1 counts that single bet.
            return new PlanTestItem
            {
                ChoiceTestName = SscChoiceItem.One,
                TestPositionList = positions.ItemsSource.Where(a => a.Name.ToAnalyPosition().SequenceEqual(new[] { 0 })).Select(a => a.Name).ToList(),
                ResourceData = new List<string[]> { new[] { pick }, new[] { EPublic.Line }, new[] { EPublic.Line }, new[] { EPublic.Line }, new[] { EPublic.Line } },
                ResourceDataCount = 1,
                BonusType = EBonusType.元,
            };
        }

        [Fact]
        public void BirthBettingCycleGivesFutureIssuesWithRecoveringMultiples()
        {
            // Five issues a day: the cycle rolls over to the next day after 005.
            App.AppCoreProject.LotteryData = Draws("20240101", 5, 1).Concat(Draws("20240102", 4, 2)).ToList();
            // The newest draw is 20240102004, so the first planned issue is 20240102005, and the
            // next day starts again at 001.
            PlanTestItem test = LocationTest("7");

            ((ICplan)new Cplan()).BirthBettingCycle(EGameType.SSC, test, 12);

            Assert.Equal(new[] { "20240102005", "20240103001", "20240103002" }, test.PlanCycleCache.Take(3).Select(a => a.PlanIssue));
            // The 12 passed in is the number of rows generated.
            Assert.Equal(12, test.PlanCycleCache.Count);
            // Worked through: at multiple 1 each stake is 2, so the sums run 2, 4, …, 18. A tenth
            // stake at multiple 1 would bring the sum to 20, above 19.5, so within 12 rows the
            // multiple has to rise above 1.
            double sum = 0, multiple = 1;
            foreach (CBettingContent row in test.PlanCycleCache)
            {
                // PlanCycleOk's stake: count × unit × 2 × positions × multiple; one hit pays back all stakes so far.
                Assert.True(row.PlanMultiple >= multiple);
                // Here the count is 1, the unit is 1.0 for 元, and there is one position.
                Assert.Equal(1 * 1.0 * 2.0 * 1 * row.PlanMultiple, row.Money);
                sum += row.Money;
                // MoneySum is the running total of every stake up to and including this row.
                Assert.Equal(sum, row.MoneySum);
                // A hit on this row would pay 19.5 times its multiple, which must cover every
                // stake paid so far.
                Assert.True(19.5 * row.PlanMultiple >= row.MoneySum);
                multiple = row.PlanMultiple;
            }
            Assert.True(multiple > 1);
        }

        /// <summary>A record as PlanCycleOk's Button_Click makes it.</summary>
        private static CBettingItem Record(PlanTestItem test)
        {
            // The id names both the record and the cache file written for its ResourceData.
            string id = Guid.NewGuid().ToString("N");
            // BettingTestInfo takes a Clone of each PlanCycleCache row as it stands when the
            // record is made; WinOrLossMoney 0 and IsTestComplete false mark the record as
            // unsettled.
            return new CBettingItem
            {
                Id = id,
                WriteDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                PlanTestType = test.ChoiceTestName,
                BettingPositions = test.TestPositionList.ToList(),
                BettingDataFilePath = ((ICacheInfo)new CacheInfo()).SavePlanTestCacheFile(test.ChoiceTestName, test.ResourceData, id),
                BettingDataCount = test.ResourceDataCount,
                IsTestComplete = false,
                BonusType = test.BonusType,
                WinOrLossMoney = 0.0,
                BettingTestInfo = test.PlanCycleCache.Select(a => (CBettingContent)a.Clone()).ToList(),
            };
        }

        [Fact]
        public void TestingPlanBonusSettlesHitMissAndPendingRecords()
        {
            // Ten draws of 20240101, so the cycles start at issue 011.
            App.AppCoreProject.GameType = EGameType.SSC;
            List<CLottDataItem> draws = Draws("20240101", 10, 3);
            App.AppCoreProject.LotteryData = draws;
            ICplan cplan = new Cplan();
            PlanTestItem sevens = LocationTest("7"), nines = LocationTest("9");
            // These are three-issue cycles for 7 and for 9 at the first position, and each record
            // is made right after its cycle is built.
            cplan.BirthBettingCycle(EGameType.SSC, sevens, 3);
            cplan.BirthBettingCycle(EGameType.SSC, nines, 3);
            CBettingItem hit = Record(sevens), miss = Record(nines);
            // A five-issue cycle for 9 that the three new draws cannot finish, so its record stays
            // pending.
            cplan.BirthBettingCycle(EGameType.SSC, nines, 5);
            CBettingItem pending = Record(nines);
            // A tab holding only the three records; the settlement works on this list.
            PlanTestItem tab = new PlanTestItem { ChoiceTestName = SscChoiceItem.One, BettingTestList = new ObservableCollection<CBettingItem> { hit, miss, pending } };
            int changes = 0;
            // Counts every change to the list, to show that settling updates the records without
            // adding, removing or replacing any.
            tab.BettingTestList.CollectionChanged += (s, e) => changes++;

            // Three new draws: 7 at the first position only in the second one, never 9.
            App.AppCoreProject.LotteryData = draws.Concat(new[] { 1, 7, 3 }.Select((n, i) => new CLottDataItem
            {
                LottIssue = "20240101" + (11 + i).ToString("000"),
                LottNumb = new List<int> { n, 7, 9, 7, 9 },
            })).ToList();
            // Settles each record against the draws now in App; issues 011 to 013 have first
            // digits 1, 7 and 3.
            cplan.TestingPlanBonus(EGameTypeGroup.SSC, tab);

            Assert.True(hit.IsTestComplete);
            // 7 hits at 012, the second issue: the prize of 19.5 at multiple 1, minus two stakes
            // of 2.
            Assert.Equal(19.5 * 1 - 4, hit.WinOrLossMoney);
            Assert.True(miss.IsTestComplete);
            // Three missed stakes of 2 each.
            Assert.Equal(-6, miss.WinOrLossMoney);
            // Only three of its five issues are drawn, so the record stays open.
            Assert.False(pending.IsTestComplete);
            Assert.Equal(0, changes);
            Assert.Equal(3, tab.BettingTestList.Count);
            // The send text reports the hit on the second issue.
            Assert.Contains("中 2", cplan.TestingFormatSendText(EGameTypeGroup.SSC, new List<PlanTestItem> { tab }));
            ((ICacheInfo)new CacheInfo()).DeletePlanTestCache(SscChoiceItem.One);
        }

        [Fact]
        public void SendTextsOfEmptyListsAreEmpty()
        {
            // An empty list gives an empty string, with no header line.
            Assert.Equal("", new Cplan().FormulaFormatSendText(EGameTypeGroup.SSC, new List<PlanItem>()));
            Assert.Equal("", ((ICplan)new Cplan()).TestingFormatSendText(EGameTypeGroup.SSC, new List<PlanTestItem>()));
        }
    }
}
