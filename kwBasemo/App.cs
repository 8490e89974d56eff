/*
 * Holds the program's shared state as static properties, one object per feature area, each created
 * by its initializer when the class is first used. The setters allow a whole object to be
 * replaced, and code that reads the property afterwards sees the new instance.
 */
namespace kwBasemo
{
    /// <summary>
    /// 程序全局状态（静态初始化不创建任何 WPF 对象）
    /// </summary>
    public static class App
    {
        /// <summary>
        /// Forwards to WPF's Application.Current, which is null until an Application exists.
        /// </summary>
        public static System.Windows.Application Current { get { return System.Windows.Application.Current; } }

        public static AppCore AppCoreProject { get; set; } = new AppCore();
        public static HelpwinPath HelpwinPathProject { get; set; } = new HelpwinPath();
        public static MenuPlan PlanProject { get; set; } = new MenuPlan();
        public static MenuPlanTest PlanTestProject { get; set; } = new MenuPlanTest();
        public static MenuPlanSearch PlanSearchProject { get; set; } = new MenuPlanSearch();
        public static MenuAllSee AllSeeProject { get; set; } = new MenuAllSee();
        public static MenuLotteryCalc LotteryCalcProject { get; set; } = new MenuLotteryCalc();
        public static MenuColdHeat ColdHeatProject { get; set; } = new MenuColdHeat();
        public static MenuIndexSum IndexSumProject { get; set; } = new MenuIndexSum();
        public static MenuIndexTrend IndexTrendProject { get; set; } = new MenuIndexTrend();
        public static MenuMissing MissingProject { get; set; } = new MenuMissing();
        public static MenuNarrowTool NarrowToolProject { get; set; } = new MenuNarrowTool();
    }
}
