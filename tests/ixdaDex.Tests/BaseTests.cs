using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;
using Xunit;

namespace ixdaDex.Tests
{
    /// <summary>
    /// kwBasety / kwBasemo: the App state's events, the play helpers and the menu Tag enums.
    /// </summary>
    public class BaseTests
    {
        [Fact]
        public void AppSettersRaiseTheEventsTheViewsListenTo()
        {
            // LotteryHelper stores new draws: every chart and plan tab recomputes on the event.
            object lotterySender = null;
            EventHandler onLottery = (s, e) => lotterySender = s;
            App.AppCoreProject.LotteryDatacChangedEvent += onLottery;
            App.AppCoreProject.LotteryData = new List<CLottDataItem> { new CLottDataItem { LottIssue = "20240101001", LottNumb = new List<int> { 1, 2, 3, 4, 5 } } };
            App.AppCoreProject.LotteryDatacChangedEvent -= onLottery;
            Assert.Same(App.AppCoreProject, lotterySender);

            // NarrowTool / UseTools menus: the panels cast the sender to the chosen tool.
            object narrow = null, tool = null;
            EventHandler onNarrow = (s, e) => narrow = s, onTool = (s, e) => tool = s;
            App.NarrowToolProject.NarrowToolChoiceItemChanged += onNarrow;
            App.AppCoreProject.UseToolChoiceItemChangedEvent += onTool;
            App.NarrowToolProject.NarrowToolChoiceItem = ENarrowToolType.PK10_R3;
            App.AppCoreProject.UseToolChoiceItem = EToolType.CalcSplit;
            App.NarrowToolProject.NarrowToolChoiceItemChanged -= onNarrow;
            App.AppCoreProject.UseToolChoiceItemChangedEvent -= onTool;
            Assert.Equal(ENarrowToolType.PK10_R3, (ENarrowToolType)narrow);
            Assert.Equal(EToolType.CalcSplit, (EToolType)tool);

            // UpAppImgs: 1, 2, 3 refresh the title, title tip and left adverts; other values none.
            var core = new AppCore();
            var raised = new List<string>();
            core.AppAdverTitleUpChangedEvent += (s, e) => raised.Add("title");
            core.AppAdverTitleTipUpChangedEvent += (s, e) => raised.Add("tip");
            core.AppAdverLeftUpChangedEvent += (s, e) => raised.Add("left");
            foreach (int upType in new[] { 3, 1, 5, 2 }) core.AppAdverImgUpChanged = upType;
            Assert.Equal(new[] { "left", "title", "tip" }, raised);

            // PlanTest menu sets the flag to true each time a dialog saved; each set must notify.
            var planTest = new MenuPlanTest();
            int saved = 0;
            planTest.QQSendPlanTestSetUpChanged += (s, e) => saved++;
            planTest.IsQQSendPlanTestSetUpChanged = true;
            planTest.IsQQSendPlanTestSetUpChanged = true;
            Assert.Equal(2, saved);
        }

        [Fact]
        public void PlanItemNamesTheChangeAndMenusNameTheirOption()
        {
            // ItemTemplate: "IndexFormula" pulls the formula's settings in, any other name writes back.
            var plan = new PlanItem();
            var senders = new List<string>();
            plan.DataChangle += (s, e) => senders.Add((string)s);
            plan.FormulaIndex = 1;
            plan.CodeCount = 5;
            plan.CodeCount = 5;
            Assert.Equal(new[] { "IndexFormula", "CodeCount" }, senders);

            var coldHeat = new MenuColdHeat();
            var items = new List<EMenuColdHeatEvent>();
            coldHeat.DataChangle += (item, source) => { Assert.Same(coldHeat, source); items.Add(item); };
            coldHeat.HeatMin = 3;
            coldHeat.View3D = true;
            Assert.Equal(new[] { EMenuColdHeatEvent.HeatMin, EMenuColdHeatEvent.View3D }, items);
        }

        [Fact]
        public void PlayPositionsAndNumberPoolsPerGame()
        {
            // TestTemplate: pools for as many positions as the test type covers.
            var ssc = kwBasety.SSC.Enums.EChoicePlanTestItem.One.ToAnalyPosition();
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, ssc);
            var sscPools = EGameTypeGroup.SSC.GetBaseNumberString(ssc.Count);
            Assert.Equal(5, sscPools.Count);
            Assert.Equal(Enumerable.Range(0, 10).Select(a => a.ToString()), sscPools[4]);

            var pk10 = kwBasety.PK10.Enums.EPlanTestPosition.P_10.ToAnalyPosition();
            Assert.Equal(new[] { 9 }, pk10);
            var pk10Pool = Assert.Single(EGameTypeGroup.PK10.GetBaseNumberString(pk10.Count));
            Assert.Equal(new[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10" }, pk10Pool);

            var c11x5 = kwBasety.C11X5.Enums.EChoicePlanTestItem.C11X5One.ToAnalyPosition();
            var c11x5Pools = EGameTypeGroup.C11X5.GetBaseNumberString(c11x5.Count);
            Assert.Equal(5, c11x5Pools.Count);
            Assert.Equal("11", c11x5Pools[0].Last());
            Assert.Equal(11, c11x5Pools[0].Length);

            // A group without a pool gives none, so TestTemplate keeps the previous data.
            Assert.Empty(EGameTypeGroup.BJWSC.GetBaseNumberString(3));
            // An enum that names no positions covers none.
            Assert.Empty(EGameTypeGroup.SSC.ToAnalyPosition());
            Assert.False(kwBasety.SSC.Enums.EChoicePlanTestItem.One.ToIsGroupNumberType());
        }

        [Fact]
        public void BetListToClipboardText()
        {
            // Single digits are run together, two-digit numbers spaced; one bet per line.
            Assert.Equal("123" + Environment.NewLine + "456",
                PublicExtendedFun.LotteryToSpiltGroup(new List<string[]> { new[] { "1", "2", "3" }, new[] { "4", "5", "6" } }));
            Assert.Equal("01 02" + Environment.NewLine + "10 03",
                PublicExtendedFun.LotteryToSpiltGroup(new List<string[]> { new[] { "01", "02" }, new[] { "10", "03" } }));
        }

        [Fact]
        public void MenuTagsOpenTheToolsTheirHandlersExpect()
        {
            // UseTools.xaml Tags 0..3 (Enum.Parse) and NarrowTool.xaml Tags (TryParse).
            Assert.Equal(EToolType.CalcWC, (EToolType)Enum.Parse(typeof(EToolType), "0"));
            Assert.Equal(EToolType.CalcSplit, (EToolType)Enum.Parse(typeof(EToolType), "3"));
            ENarrowToolType narrow;
            Assert.True(Enum.TryParse("0", out narrow));
            Assert.Equal(ENarrowToolType.None, narrow);
            Assert.True(Enum.TryParse("6", out narrow));
            Assert.Equal(ENarrowToolType.SSC_03, narrow);
            Assert.True(Enum.TryParse("17", out narrow));
            Assert.Equal(ENarrowToolType.K3_3, narrow);
        }

        [Fact]
        public void GameTitlesAndFilesAreOnePerGame()
        {
            // DownData counts open games by distinct window titles.
            var titles = Enum.GetValues(typeof(EGameType)).Cast<EGameType>().Select(a => a.ToDescription()).ToList();
            Assert.Equal(titles.Count, titles.Distinct().Count());
            Assert.Equal("北京赛车PK10", EGameType.PK10.ToDescription());

            string path = App.HelpwinPathProject._AdvMainFilePath;
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Assert.StartsWith(appData, path);
            Assert.True(Directory.Exists(Path.GetDirectoryName(path)));
        }
    }
}
