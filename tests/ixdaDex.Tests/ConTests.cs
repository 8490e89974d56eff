using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;
using kwCon;
using kwCore;
using Xunit;
using SscTest = kwBasety.SSC.Enums.EChoicePlanTestItem;

namespace ixdaDex.Tests
{
    /// <summary>
    /// kwCon: settings and caches in the game's folder, as LoadMainWin, TestTemplate and PlanCycleOk use them.
    /// </summary>
    public class ConTests
    {
        public ConTests()
        {
            // The game's folder lies under the user's application data (XDG_CONFIG_HOME here); a fresh one per run.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "ixdaDex.Tests", Guid.NewGuid().ToString("N")));
            new CoreMeth().SetGameModel(EGameType.SSC);
        }

        [Fact]
        public void SettingsWrittenOnCloseAreReadBackInAFreshState()
        {
            ISetingInfo set = new SetingInfo();
            App.ColdHeatProject.AnalyCount = 120;
            App.ColdHeatProject.ChartTheme = "Theme2";
            set.SetMenu();
            // TestTemplate's clear / tab close: records, positions and bonus unit of one test type.
            Enum position = new CoreMeth().GetPlanTestChoicePosition(EGameTypeGroup.SSC, SscTest.One).ItemsSource[2].Name;
            PlanTestItem test = new PlanTestItem { ChoiceTestName = SscTest.One, TestPositionList = new List<Enum> { position }, BonusType = EBonusType.角 };
            test.BettingTestList.Add(new CBettingItem { Id = "a1", PlanTestType = SscTest.One, BettingPositions = new List<Enum> { position }, BettingTestInfo = new List<CBettingContent> { new CBettingContent { PlanIssue = "001", Money = 4 } } });
            set.SetPlanTestBet(test);

            App.ColdHeatProject = new MenuColdHeat();
            set.GetMenu();
            Assert.Equal(120, App.ColdHeatProject.AnalyCount);
            Assert.Equal("Theme2", App.ColdHeatProject.ChartTheme);

            PlanTestItem restored = new PlanTestItem { ChoiceTestName = SscTest.One };
            set.GetPlanTestBet(restored);
            Assert.Equal(EBonusType.角, restored.BonusType);
            // TestTemplate re-checks the list items whose Name the restored positions contain.
            Assert.Contains(position, restored.TestPositionList);
            CBettingItem record = Assert.Single(restored.BettingTestList);
            Assert.Equal(SscTest.One, record.PlanTestType);
            Assert.Equal(position, record.BettingPositions.Single());
            Assert.Equal(4, record.BettingTestInfo.Single().Money);
        }

        [Fact]
        public void PlanTestCacheRoundTripAndDelete()
        {
            // PlanCycleOk saves the resource under the record's Guid, BettingDetails reads it, TestTemplate's clear deletes it.
            ICacheInfo cache = new CacheInfo();
            List<string[]> data = new List<string[]> { new[] { "1", "3" }, new[] { EPublic.Line }, new[] { "0", "5", "9" } };
            string path = cache.SavePlanTestCacheFile(SscTest.One, data, Guid.NewGuid().ToString("N"));
            Assert.Equal(data, cache.ReadPlanTestCacheFile(path));
            cache.DeletePlanTestCache(SscTest.One);
            Assert.False(File.Exists(path));
            Assert.Empty(cache.ReadPlanTestCacheFile(path));
        }

        [Fact]
        public void EmptyOrMissingSettingsGiveDefaults()
        {
            ISetingInfo set = new SetingInfo();
            App.AppCoreProject.AutoUpLottery = false;
            set.SetApp();
            App.PlanSearchProject.AnalyIssueCount = 7;
            set.SetPlanSearch();
            set.EmptySetting();

            new SetingInfo().GetApp();
            Assert.True(App.AppCoreProject.AutoUpLottery);
            set.GetPlanSearch();
            Assert.Equal(20, App.PlanSearchProject.AnalyIssueCount);
            set.GetPlan(out List<PlanItem> plans, out int tabIndex);
            Assert.Empty(plans);
            Assert.Equal(0, tabIndex);
            // Default prizes at a 98% return: 定位胆 one digit of ten; 不定位 one digit in any of three positions.
            set.GetBonusPlanTest();
            Assert.Equal(19.6, App.PlanTestProject.BonusSetUps.Single(a => SscTest.One.Equals(a.ChoiceTestName)).Bonus, 6);
            Assert.Equal(1.96 / 0.271, App.PlanTestProject.BonusSetUps.Single(a => SscTest.Two.Equals(a.ChoiceTestName)).Bonus, 6);

            // An empty file reads as missing (the settings lie in the game folder's User folder).
            App.AppCoreProject.AutoUpLottery = false;
            set.SetApp();
            File.WriteAllText(Path.Combine(App.HelpwinPathProject.GameFolder, "User", "App.json"), "");
            new SetingInfo().GetApp();
            Assert.True(App.AppCoreProject.AutoUpLottery);
        }
    }
}
