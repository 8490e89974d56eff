/*
 * Runs the kwCosee chart analyses on seven fixed SSC draws and checks the results against counts
 * worked out by hand. The App state is static and shared. The constructor resets the game group
 * and the draws before each test. Each test then writes the chart settings the analysis reads when
 * it is called: window sizes, positions and statistic type. Settings must therefore be in place
 * before a call, and they can change between calls on one instance. Refused input comes back as an
 * SChartAnalyResult whose Error is set and whose ResultData is null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using kwBasemo;
using kwBasemo.ClassTypes;
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.Structs;
using kwCore;
using kwCosee;
using Xunit;

namespace ixdaDex.Tests
{
    /// <summary>
    /// kwCosee: the chart analyses, called as the ViewCharts / ViewAllSee code-behind calls them, after the App state
    /// it sets, on SSC draws built here (issues 001..007).
    /// </summary>
    public class CoseeTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test; the
        /// chart settings in App are not reset here, which is why each test sets every value it
        /// relies on.
        /// </summary>
        public CoseeTests()
        {
            // The rows are draws 001 to 007 in list order, five digits each. Draws 002 to 004 end
            // in three zeros, 005 to 007 repeat one digit, and 6, 7 and 8 appear in no draw.
            int[][] numbers =
            {
                new[] { 1, 2, 3, 4, 5 }, new[] { 1, 1, 0, 0, 0 }, new[] { 2, 1, 0, 0, 0 }, new[] { 1, 3, 0, 0, 0 },
                new[] { 9, 9, 9, 9, 9 }, new[] { 1, 1, 1, 1, 1 }, new[] { 2, 2, 2, 2, 2 }
            };
            App.AppCoreProject.GameTypeGroup = EGameTypeGroup.SSC;
            // The "00" + (i + 1) issue strings stay three digits only while there are at most nine
            // draws.
            App.AppCoreProject.LotteryData = numbers.Select((a, i) => new CLottDataItem { LottIssue = "00" + (i + 1), LottNumb = a.ToList() }).ToList();
        }

        /// <summary>
        /// These are all SSC position items in the order the choice list gives them; the tests pick
        /// items from it by index.
        /// </summary>
        private static List<ListViewChoiceItem> Positions()
        {
            return new CoreMeth().GetChoiceItemPosition(EGameTypeGroup.SSC);
        }

        [Fact]
        public void ColdHeatCountsEachNumberInTheChosenPositionsOverTheWindow()
        {
            // ColdHeat.xaml.cs: the ticked positions go to AnalyPositionItems, then AnalyColdHeat.
            App.ColdHeatProject.AnalyCount = 4;
            // Four analysed draws that stop two short of the newest give 002 to 005, so 006 and
            // 007 stay out of the window.
            App.ColdHeatProject.ViewIssueCount = 2;
            App.ColdHeatProject.HeatMin = 4;
            App.ColdHeatProject.AnalyPositionItems = Positions().Take(2).Select(a => a.Name).ToList();

            SChartAnalyResult result = new CoseeMeth().AnalyColdHeat(EGameTypeGroup.SSC);

            Assert.True(string.IsNullOrEmpty(result.Error));
            Assert.Equal(new[] { "002", "005", "4" }, new[] { result.StartIssue, result.LastIssue, result.AnalyDataCount.ToString() });
            Assert.Equal(Enumerable.Range(0, 10).Select(a => a.ToString()), result.ResultData.Select(a => a.XLabel));
            // The first two digits of 002 to 005 are 1 1, 2 1, 1 3 and 9 9. Digit 1 comes four
            // times, 2 and 3 once each, 9 twice, and every other digit never.
            Assert.Equal(new double[] { 0, 4, 1, 1, 0, 0, 0, 0, 0, 2 }, result.ResultData.Select(a => a.YValue));
            // With HeatMin 4, only the count of 4 reaches the hot mark; 9, with a count of 2,
            // stays below it.
            Assert.EndsWith("热", result.ResultData[1].YLabel);
            Assert.DoesNotContain("热", result.ResultData[9].YLabel);
        }

        [Fact]
        public void MissingGivesTheOmissionOfTheTargetPerPosition()
        {
            // Missing.xaml.cs: the third position (0 last drawn at 004, three draws ago) and the first (0 never drawn).
            List<ListViewChoiceItem> positions = Positions();
            // Results follow the order of this list, so ResultData[0] is the third position (label
            // "3") and ResultData[1] is the first.
            App.MissingProject.AnalyPositionItems = new List<Enum> { positions[2].Name, positions[0].Name };
            App.MissingProject.AnalyType = 0;
            App.MissingProject.AnalyPosition = 0;
            App.MissingProject.AnalyStat = 0;
            // One instance serves all three calls; each call reads App.MissingProject at call
            // time, so the changes made between calls take effect.
            CoseeMeth cosee = new CoseeMeth();

            SChartAnalyResult current = cosee.AnalyMissing(EGameTypeGroup.SSC);
            App.MissingProject.AnalyStat = 2;
            SChartAnalyResult average = cosee.AnalyMissing(EGameTypeGroup.SSC);
            App.MissingProject.AnalyType = 1;
            App.MissingProject.AnalyStat = 0;
            SChartAnalyResult big = cosee.AnalyMissing(EGameTypeGroup.SSC);

            Assert.Equal(new[] { "3", "1" }, current.ResultData.Select(a => a.XLabel));
            Assert.Equal(new double[] { 3, 7 }, current.ResultData.Select(a => a.YValue));
            // At the third position, 0 came at 002, 003 and 004, leaving gaps of 1, 0, 0 and 3,
            // whose mean is the expected 1. The first position never had a 0, so both statistics
            // give 7.
            Assert.Equal(new double[] { 1, 7 }, average.ResultData.Select(a => a.YValue));
            // 大 = the upper half of 0..9: 9 at 005 is the last big draw in the first position.
            Assert.Equal(2, big.ResultData[1].YValue);
        }

        [Fact]
        public void IndexSumTotalsEveryAnalysedDrawOnce()
        {
            // IndexSum.xaml.cs: the selected list item goes to AnalyPositionItem, then AnalyIndexSum through ICosee.
            App.IndexSumProject.DataCount = 5;
            // ShowCount 0 keeps every ratio: all four ratios of the five draws come back, and
            // their counts add up to 5.
            App.IndexSumProject.ShowCount = 0;
            App.IndexSumProject.AnalyPositionItem = new CoreMeth().GetChoiceItemIndexSum(EGameTypeGroup.SSC)
                .First(a => (EChoiceIndex)a.Name == EChoiceIndex.单双 && a.GroupItem.GroupName.ToString() == "第1至3位");
            ICosee cosee = new CoseeMeth();

            // DataCount 5 takes the newest five draws, 003 to 007.
            SChartAnalyResult all = cosee.AnalyIndexSum(EGameTypeGroup.SSC);
            App.IndexSumProject.ShowCount = 1;
            // ShowCount 1 keeps a single entry, the ratio with the largest count: 3:0, drawn at
            // 005 and 006.
            SChartAnalyResult top = cosee.AnalyIndexSum(EGameTypeGroup.SSC);

            // 003..007 first three: 2 1 0 / 1 3 0 / 9 9 9 / 1 1 1 / 2 2 2 -> odd:even 1:2, 2:1, 3:0, 3:0, 0:3.
            Assert.Equal(5, all.AnalyDataCount);
            Assert.Equal(5, all.ResultData.Sum(a => a.YValue));
            Assert.Equal("3:0", Assert.Single(top.ResultData).XLabel);
            Assert.Equal(2, top.ResultData[0].YValue);
        }

        [Fact]
        public void IndexTrendHasOnePointPerIssueWithItsForm()
        {
            // IndexTrend.xaml.cs: AnalyPositionItem, then AnalyIndexTrend through ICosee.
            App.IndexTrendProject.DataCount = 7;
            App.IndexTrendProject.ShowCount = 2;
            App.IndexTrendProject.AnalyPositionItem = new CoreMeth().GetChoiceItemIndexTrend(EGameTypeGroup.SSC)
                .First(a => (EChoiceIndex)a.Name == EChoiceIndex.形态 && a.GroupItem.GroupName.ToString() == "第1至3位");

            SChartAnalyResult result = ((ICosee)new CoseeMeth()).AnalyIndexTrend(EGameTypeGroup.SSC);

            // DataCount 7 covers every draw, so there is one point per issue, 001 to 007, in draw
            // order.
            Assert.Equal(App.AppCoreProject.LotteryData.Select(a => a.LottIssue), result.ResultData.Select(a => a.XLabel));
            // The first three digits decide the form. In 001, 003 and 004 all three differ, 002 (1
            // 1 0) holds a pair, and 005 to 007 are triples.
            Assert.Equal(new[] { "全不同", "对子", "全不同", "全不同", "豹子", "豹子", "豹子" }, result.ResultData.Select(a => a.LegendText));
            Assert.Equal(new[] { "Circle", "Square", "Circle", "Circle", "Circle", "Circle", "Circle" }, result.ResultData.Select(a => a.MarkerType));
        }

        [Fact]
        public void TooFewDrawsOrNoPositionGiveOnlyAnError()
        {
            // Six analysed draws plus two left out would need eight draws, more than the seven
            // built here, so ColdHeat returns an error instead of data.
            App.ColdHeatProject.AnalyCount = 6;
            App.ColdHeatProject.ViewIssueCount = 2;
            App.ColdHeatProject.AnalyPositionItems = Positions().Take(1).Select(a => a.Name).ToList();
            SChartAnalyResult tooFew = new CoseeMeth().AnalyColdHeat(EGameTypeGroup.SSC);
            // AnalyMissing refuses an empty position list in the same way.
            App.MissingProject.AnalyPositionItems = new List<Enum>();
            SChartAnalyResult noPosition = new CoseeMeth().AnalyMissing(EGameTypeGroup.SSC);

            Assert.False(string.IsNullOrEmpty(tooFew.Error));
            Assert.Null(tooFew.ResultData);
            Assert.False(string.IsNullOrEmpty(noPosition.Error));
            Assert.Null(noPosition.ResultData);
        }

        [Fact]
        public void AllSeeSnapshotsAreAppendedPerChartAndCleared()
        {
            // ViewAllSee/MainPanel.xaml.cs: one cache per chart item, the selection in NowChoiceAnalyType, then SetAnalyChart.
            List<ListViewChoiceItem> charts = new CoreMeth().GetChoiceItemChart(EGameTypeGroup.SSC);
            // Each chart name gets its own collection, and SetAnalyChart appends that chart's
            // snapshots to it; ToDictionary would throw if two charts shared a Name.
            App.AllSeeProject.AnalyDataDic = charts.ToDictionary(a => a.Name, a => new ObservableCollection<object>());
            App.AllSeeProject.NowChoiceAnalyType = charts[0];
            ICosee cosee = new CoseeMeth();

            // Each call appends one SChartAnalyResult to the collection of the chart passed in, so
            // two calls for the first chart leave two snapshots there.
            cosee.SetAnalyChart(EGameTypeGroup.SSC, App.AllSeeProject.NowChoiceAnalyType);
            cosee.SetAnalyChart(EGameTypeGroup.SSC, App.AllSeeProject.NowChoiceAnalyType);
            cosee.SetAnalyChart(EGameTypeGroup.SSC, charts[1]);
            // Name holds an Enum, so Equals compares it with the SSC chart value; Single also
            // checks that exactly one chart carries that value.
            ListViewChoiceItem five8 = charts.Single(a => a.Name.Equals(kwBasety.SSC.Enums.EChoiceAnalyChart.Five8));
            cosee.SetAnalyChart(EGameTypeGroup.SSC, five8);

            ObservableCollection<object> snapshots = App.AllSeeProject.AnalyDataDic[charts[0].Name];
            SChartAnalyResult last = (SChartAnalyResult)snapshots.Last();
            SChartAnalyResult two = (SChartAnalyResult)App.AllSeeProject.AnalyDataDic[charts[1].Name].Last();
            Assert.Equal(2, snapshots.Count);
            // There are seven points, one for each draw.
            Assert.Equal(7, last.ResultData.Count);
            // One is the last position: 002 = 0, then the omission of 0..9 after 001 (5) and 002 (0); the line is its sum.
            Assert.Equal("0 0 2 2 2 2 1 2 2 2 2", last.ResultData[1].YLabel);
            Assert.Equal(0, last.ResultData[1].YValue);
            // Two is the last two positions: 001 = 4 5, sum 9.
            Assert.Equal("4 5 1 1 1 1 0 0 1 1 1 1", two.ResultData[0].YLabel);
            Assert.Equal(9, two.ResultData[0].YValue);
            // Five8's line is the largest omission over all five positions: 6, 7 and 8 came in none of the seven draws.
            Assert.Equal(7, ((SChartAnalyResult)App.AllSeeProject.AnalyDataDic[five8.Name].Last()).ResultData[6].YValue);

            // Clearing one chart empties only its own collection. The second chart keeps its
            // snapshot until ClearAllUserForcastChart empties every collection.
            cosee.ClearUserForcastChart(App.AllSeeProject.NowChoiceAnalyType);
            Assert.Empty(snapshots);
            Assert.Single(App.AllSeeProject.AnalyDataDic[charts[1].Name]);
            cosee.ClearAllUserForcastChart();
            Assert.Empty(App.AllSeeProject.AnalyDataDic[charts[1].Name]);
        }
    }
}
