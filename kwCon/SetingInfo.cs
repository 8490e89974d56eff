/*
 * Loads and saves user settings through Store, one JSON file per setting name. Each Get reads its
 * file into a shared App object, falling back to a default factory. The matching Set writes that
 * same object back under the same name, so each Get/Set pair must use one name. GetPlanTestBet and
 * SetPlanTestBet carry only three properties of a plan-test item, in a file named after its test
 * member. DefaultBonus computes the starting bonus table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using kwBasety.Classs;

namespace kwCon
{
    /// <summary>
    /// 用户设置：每项一个文件，存于本彩种的用户数据目录；文件不存在或为空时取默认值
    /// </summary>
    public interface ISetingInfo
    {
        void SetMyBox(List<string> hotGame);
        void SetApp();
        void GetMenu();
        void SetMenu();
        void GetPlan(out List<PlanItem> planItems, out int tabIndex);
        void SetPlan();
        void GetPlanSearch();
        void SetPlanSearch();
        void GetQqSendPlanBet();
        void SetQqSendPlanBet();
        void GetQqSendPlanTest();
        void SetQqSendPlanTest();
        void GetBonusPlanTest();
        void SetBonusPlanTest();
        void GetLotteryCalc();
        void SetLotteryCalc();
        void GetPlanTestBet(PlanTestItem planTestItem);
        void SetPlanTestBet(PlanTestItem planTestItem);
        void EmptySetting();
    }

    public class SetingInfo : ISetingInfo
    {
        /// <summary>
        /// 本机标识：机器名、用户名与系统平台的 MD5
        /// </summary>
        public string GetCpzyrjTag()
        {
            // Uppercase hex of the 16-byte digest, 32 characters long. The same machine, user and
            // platform give the same value.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName + "|" + Environment.OSVersion.Platform)));
        }

        /// <summary>
        /// 服务器推荐的热门彩种
        /// </summary>
        public void SetMyBox(List<string> hotGame)
        {
            // Written only; this class has no read of MyBox.
            Store.Write(Store.Setting("MyBox"), hotGame);
        }

        /// <summary>
        /// 自动更新开奖（默认开）
        /// </summary>
        public void GetApp()
        {
            // Falls back to true when the file is missing or blank.
            App.AppCoreProject.AutoUpLottery = Store.Read(Store.Setting("App"), () => true);
        }

        public void SetApp()
        {
            Store.Write(Store.Setting("App"), App.AppCoreProject.AutoUpLottery);
        }

        /// <summary>
        /// 冷热、遗漏、当红指标、走势图表的菜单选项
        /// </summary>
        public void GetMenu()
        {
            // Each line replaces the App object with a new instance, so code still holding an old
            // instance won't see the loaded values.
            App.ColdHeatProject = Store.Read(Store.Setting("ColdHeat"), () => new MenuColdHeat());
            App.MissingProject = Store.Read(Store.Setting("Missing"), () => new MenuMissing());
            App.IndexSumProject = Store.Read(Store.Setting("IndexSum"), () => new MenuIndexSum());
            App.IndexTrendProject = Store.Read(Store.Setting("IndexTrend"), () => new MenuIndexTrend());
        }

        public void SetMenu()
        {
            Store.Write(Store.Setting("ColdHeat"), App.ColdHeatProject);
            Store.Write(Store.Setting("Missing"), App.MissingProject);
            Store.Write(Store.Setting("IndexSum"), App.IndexSumProject);
            Store.Write(Store.Setting("IndexTrend"), App.IndexTrendProject);
        }

        /// <summary>
        /// 打开的方案页与所选页
        /// </summary>
        public void GetPlan(out List<PlanItem> planItems, out int tabIndex)
        {
            // A missing file gives an empty item list and tab 0.
            PlanSet set = Store.Read(Store.Setting("Plan"), () => new PlanSet());
            planItems = set.Items;
            tabIndex = set.TabIndex;
        }

        /// <summary>
        /// 方案取自各方案页内容的 DataContext
        /// </summary>
        public void SetPlan()
        {
            // Each tab's Content must be a FrameworkElement whose DataContext is a PlanItem, or
            // the cast throws. With no tab selected, FindIndex gives -1 and Math.Max turns it into
            // 0.
            List<TabItem> tabs = App.PlanProject.AllPlanItems.ToList();
            Store.Write(Store.Setting("Plan"), new PlanSet()
            {
                Items = tabs.Select(t => (PlanItem)((FrameworkElement)t.Content).DataContext).ToList(),
                TabIndex = Math.Max(0, tabs.FindIndex(t => t.IsSelected)),
            });
        }

        /// <summary>
        /// 公式搜索选项（分析期数默认 20，同新方案的默认公式）
        /// </summary>
        public void GetPlanSearch()
        {
            // The count of 20 applies only when no file exists; a saved file keeps its own value.
            App.PlanSearchProject = Store.Read(Store.Setting("PlanSearch"), () => new MenuPlanSearch() { AnalyIssueCount = 20 });
        }

        public void SetPlanSearch()
        {
            Store.Write(Store.Setting("PlanSearch"), App.PlanSearchProject);
        }

        public void GetQqSendPlanBet()
        {
            App.PlanProject.QQSendPlanBetSetUp = Store.Read(Store.Setting("QqSendPlanBet"), () => new SendPlanBetSetUp());
        }

        public void SetQqSendPlanBet()
        {
            Store.Write(Store.Setting("QqSendPlanBet"), App.PlanProject.QQSendPlanBetSetUp);
        }

        public void GetQqSendPlanTest()
        {
            App.PlanTestProject.QQSendPlanTestSetUp = Store.Read(Store.Setting("QqSendPlanTest"), () => new SendPlanTestSetUp());
        }

        public void SetQqSendPlanTest()
        {
            Store.Write(Store.Setting("QqSendPlanTest"), App.PlanTestProject.QQSendPlanTestSetUp);
        }

        public void GetBonusPlanTest()
        {
            // DefaultBonus runs only when the file is missing or blank.
            App.PlanTestProject.BonusSetUps = Store.Read(Store.Setting("BonusPlanTest"), DefaultBonus);
        }

        /// <summary>
        /// 默认奖金：本彩种每种检测玩法一行，投注 2 元返奖率 98%，即奖金 = 2 × 0.98 ÷ 一个号码中奖的概率。
        /// 定位胆：号码开在所投的那一位，概率 1 ÷ 号码池；不定位：号码开在所检测的三位中任一位，
        /// PK10、11选5 号码不重复，概率 3 ÷ 号码池，其余号码可重复，概率 1 − ((号码池 − 1) ÷ 号码池)³
        /// </summary>
        private static List<CBonusSetUp> DefaultBonus()
        {
            // Groups other than PK10 and C11X5 use the SSC test enum, so they take the
            // repeating-number branch.
            var group = App.AppCoreProject.GameTypeGroup;
            Type type = group == kwBasety.Enums.EGameTypeGroup.PK10 ? typeof(kwBasety.PK10.Enums.EChoicePlanTestItem)
                : group == kwBasety.Enums.EGameTypeGroup.C11X5 ? typeof(kwBasety.C11X5.Enums.EChoicePlanTestItem) : typeof(kwBasety.SSC.Enums.EChoicePlanTestItem);
            // Pool is the length of the first array for one position. An empty list gives 0, and
            // every default bonus then comes out as 0 through infinite divisions rather than an
            // exception.
            int pool = group.GetBaseNumberString(1).Select(a => a.Length).FirstOrDefault();
            // With a pool of 10, the SSC branch gives 1 − 0.9³ = 0.271, so the bonus is 1.96 ÷
            // 0.271 ≈ 7.23. PK10 gives 3 ÷ 10 = 0.3, so about 6.53. The positional bonus is 2 × 10
            // × 0.98 = 19.6.
            double noLocation = type == typeof(kwBasety.SSC.Enums.EChoicePlanTestItem) ? 1 - Math.Pow((pool - 1.0) / pool, 3) : 3.0 / pool;
            // Distinct drops repeated values from aliased members. Equals on a boxed enum also
            // compares its type, so only the member of the current group's enum gets the
            // non-positional formula.
            return Enum.GetValues(type).Cast<Enum>().Distinct().Select(a => new CBonusSetUp
            {
                ChoiceTestName = a,
                Bonus = a.Equals(kwBasety.SSC.Enums.EChoicePlanTestItem.Two) || a.Equals(kwBasety.PK10.Enums.EChoicePlanTestItem.PK10Six)
                    || a.Equals(kwBasety.C11X5.Enums.EChoicePlanTestItem.C11X5Two) ? 2 * 0.98 / noLocation : 2 * pool * 0.98
            }).ToList();
        }

        public void SetBonusPlanTest()
        {
            Store.Write(Store.Setting("BonusPlanTest"), App.PlanTestProject.BonusSetUps);
        }

        public void GetLotteryCalc()
        {
            App.LotteryCalcProject = Store.Read(Store.Setting("LotteryCalc"), () => new MenuLotteryCalc());
        }

        public void SetLotteryCalc()
        {
            Store.Write(Store.Setting("LotteryCalc"), App.LotteryCalcProject);
        }

        /// <summary>
        /// 一种检测的记录、投注位置与奖金单位（按检测玩法分文件）
        /// </summary>
        public void GetPlanTestBet(PlanTestItem planTestItem)
        {
            // With no file, the default is the item itself, so the three assignments leave it
            // unchanged.
            PlanTestItem saved = Store.Read(Store.Setting("PlanTest_" + planTestItem.ChoiceTestName), () => planTestItem);
            planTestItem.BettingTestList = saved.BettingTestList;
            planTestItem.TestPositionList = saved.TestPositionList;
            planTestItem.BonusType = saved.BonusType;
        }

        public void SetPlanTestBet(PlanTestItem planTestItem)
        {
            // Only the three listed properties are taken from the item; the others are written as
            // a new PlanTestItem holds them.
            Store.Write(Store.Setting("PlanTest_" + planTestItem.ChoiceTestName), new PlanTestItem()
            {
                BettingTestList = planTestItem.BettingTestList,
                TestPositionList = planTestItem.TestPositionList,
                BonusType = planTestItem.BonusType,
            });
        }

        /// <summary>
        /// 删除本彩种的全部用户设置与检测缓存
        /// </summary>
        public void EmptySetting()
        {
            // This also removes the PlanTest cache folders kept under UserFolder, while
            // LotteryData.json in the game folder stays.
            if (Directory.Exists(Store.UserFolder))
            {
                Directory.Delete(Store.UserFolder, true);
            }
        }

        /// <summary>
        /// Shape of the Plan setting file. Items starts as an empty list, so a fresh set holds no
        /// null list.
        /// </summary>
        private class PlanSet
        {
            public List<PlanItem> Items { get; set; } = new List<PlanItem>();
            public int TabIndex { get; set; }
        }
    }
}
