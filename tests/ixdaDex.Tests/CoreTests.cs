using System;
using System.Collections.Generic;
using System.Linq;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;
using kwCore;
using kwCpapi;
using Xunit;

namespace ixdaDex.Tests
{
    /// <summary>
    /// kwCore and kwCpapi as the views call them: game model, choice lists, number handling, splitting.
    /// </summary>
    public class CoreTests
    {
        [Fact]
        public void SetGameModelThenPositionListFollowsTheFamily()
        {
            // LoginPanel sets the game, App_CenterR then fills ColdHeat/Missing from the group.
            Assert.True(new CoreMeth().SetGameModel(EGameType.QQScj));
            Assert.Equal(EGameTypeGroup.SSC, App.AppCoreProject.GameTypeGroup);
            ICore core = new CoreMeth();
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, core.GetChoiceItemPosition(App.AppCoreProject.GameTypeGroup).SelectMany(a => a.Name.ToAnalyPosition()));

            Assert.True(new CoreMeth().SetGameModel(EGameType.PK10));
            Assert.Equal(EGameTypeGroup.PK10, App.AppCoreProject.GameTypeGroup);
            Assert.Equal(Enumerable.Range(0, 10), core.GetChoiceItemPosition(App.AppCoreProject.GameTypeGroup).SelectMany(a => a.Name.ToAnalyPosition()));
        }

        [Fact]
        public void PastedNumbersKeepOnlyValidUniqueBets()
        {
            // TestTemplate: ball numbers (flag true) drop repeats inside a bet, numbers outside the pool and duplicates.
            ICpApi cpApi = new CpApi();
            List<string[]> balls = cpApi.LotteryFormat("01 02 03\r\n3 2 1\r\n01 01 02\r\n11 02 03\r\nabc\r\n01,02 03", true, EGameTypeGroup.PK10.GetBaseNumberString(3));
            Assert.Equal(new[] { "01 02 03", "03 02 01" }, balls.Select(a => string.Join(" ", a)));
            Assert.Equal(new[] { "01 02 03" }, cpApi.SingleToGroup(balls).Select(a => string.Join(" ", a)));

            // SSC digits (flag false): each run of digits is a bet, repeats allowed; the caller then drops leopards.
            List<string[]> digits = cpApi.LotteryFormat("123 321,112\n1a2 12 111 123", false, EGameTypeGroup.SSC.GetBaseNumberString(3));
            Assert.Equal(new[] { "123", "321", "112", "111" }, digits.Select(a => string.Concat(a)));
            digits = cpApi.SingleToGroup(digits);
            digits.RemoveAll(a => a.Distinct().Count() == 1);
            Assert.Equal(new[] { "123", "112" }, digits.Select(a => string.Concat(a)));
        }

        [Fact]
        public void OppositePlanIsTheSpaceWithoutTheForecast()
        {
            // ItemTemplate "Traditional": the whole space of the code length minus the forecast bets.
            ICpApi api = new CpApi();
            List<string[]> space = api.GetLotteryNumberList(false, false, EGameTypeGroup.SSC.GetBaseNumberString(2));
            List<string[]> forecast = api.GetLotteryNumberList(false, false, new List<string[]> { new[] { "1", "2" }, new[] { "3", "4", "5" } });
            Assert.Equal(94, new CoreMeth().NarrowResourceHandle(ENarrowResourHandleType.DispelResource, true, space, forecast).Count);

            // Group plans compare as combinations: 220 three-digit multisets minus two.
            space = api.GetLotteryNumberList(false, true, EGameTypeGroup.SSC.GetBaseNumberString(3));
            Assert.Equal(220, space.Count);
            List<string[]> groupForecast = new List<string[]> { new[] { "3", "2", "1" }, new[] { "0", "0", "9" } };
            Assert.Equal(218, new CoreMeth().NarrowResourceHandle(ENarrowResourHandleType.DispelResource, false, space, groupForecast).Count);

            // Ball games without repeats: 10 * 9 ordered pairs.
            Assert.Equal(90, api.GetLotteryNumberList(true, false, EGameTypeGroup.PK10.GetBaseNumberString(2)).Count);
        }

        [Fact]
        public void SplitsCoverEveryBetOnceInNGroups()
        {
            App.AppCoreProject.LotteryData = Enumerable.Range(1, 60).Select(i => new CLottDataItem { LottIssue = i.ToString("000"), LottNumb = new List<int> { i % 10, i % 7, i % 3 } }).ToList();
            List<string[]> source = new CpApi().GetLotteryNumberList(false, false, EGameTypeGroup.SSC.GetBaseNumberString(2)).Take(47).ToList();
            ICore core = new CoreMeth();
            foreach (List<CLotterySplitItem> groups in new[] { core.LotterySplit(source, 4), core.LotteryAverage(source, 4) })
            {
                Assert.Equal(4, groups.Count);
                Assert.Equal(4, groups.Select(a => a.Id).Distinct().Count());
                Assert.All(groups, a => Assert.Equal(a.NumberList.Count, a.NumberCount));
                Assert.Equal(source.Select(a => string.Concat(a)).OrderBy(a => a), groups.SelectMany(a => a.NumberList).Select(a => string.Concat(a)).OrderBy(a => a));
                Assert.InRange(groups.Max(a => a.NumberCount) - groups.Min(a => a.NumberCount), 0, 1);
            }
        }
    }
}
