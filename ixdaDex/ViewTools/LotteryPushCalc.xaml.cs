/*
 * Builds a reinvestment plan in which each cycle places one starting stake. Each win's whole bonus
 * is then rolled into the next stake for a fixed number of steps, and every step is shown as a
 * numbered grid row. The button clears the rows and runs the search, which reads the Push settings
 * of App.LotteryCalcProject, the object Loaded also sets as the data context. Only each cycle's
 * starting stake is added to the running cost.
 */
using kwBasemo;
using kwBasemo.ClassTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using kwControl;

namespace ixdaDex.ViewTools
{
    /// <summary>
    /// LotteryPushCalc.xaml 的交互逻辑
    /// </summary>
    public partial class LotteryPushCalc : UserControl
    {

        /// <summary>
        /// Each accepted cycle appends PushPlanCount rows here, or just the starting row when that
        /// count is 1 or less.
        /// </summary>
        private ObservableCollection<SLotteryCalculator> calcRows;
        public LotteryPushCalc()
        {
            calcRows = new ObservableCollection<SLotteryCalculator>();
            InitializeComponent();
            DG_DataGrid.LoadingRow +=
                    new EventHandler<DataGridRowEventArgs>(DG_DataGrid_LoadingRow);
            this.Loaded += LotteryPushCalc_Loaded;
        }

        private void DG_DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void LotteryPushCalc_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = App.LotteryCalcProject;
            DG_DataGrid.ItemsSource = calcRows;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            calcRows.Clear();
            CalculationProfit();
        }

        private void CalculationProfit()
        {
            try
            {
                List<SLotteryCalculator> chain = new List<SLotteryCalculator>();
                // Running cost of the starting stakes of earlier cycles; 0 throughout the first
                // cycle's search.
                double allInvestment = 0;
                for (int i = 1; i < App.LotteryCalcProject.PushCycle+1; i++)
                {
                    // Reset for every cycle, so each cycle searches upward from 0.01 whatever
                    // earlier cycles chose.
                    double multiple = 0;
                    double investment = 0;
                    while (true)
                    {
                        // Discards the rejected candidate chain before the next multiplier is
                        // tried.
                        chain.Clear();
                        multiple = multiple + 0.01;
                        investment = multiple * App.LotteryCalcProject.PushOneCost *
                            App.LotteryCalcProject.PushNumberCount;
                        // The stake grows with each 0.01 step, so this cap ends a search that
                        // never meets the target. The exception stops all later cycles and keeps
                        // the rows already added.
                        if (investment >= 1000000)
                        {
                            throw new Exception("想被玩死了？也没这样死的！");
                        }
                        chain.Add(new SLotteryCalculator()
                        {
                            iusse = i.ToString(),
                            multiple = multiple,
                            investment = multiple * App.LotteryCalcProject.PushOneCost *
                                    App.LotteryCalcProject.PushNumberCount,
                            allInvestment = allInvestment + investment,
                            profit = multiple * App.LotteryCalcProject.PushOneBonus,
                            getProfit = multiple * App.LotteryCalcProject.PushOneBonus -
                                    (allInvestment + investment),
                            repay = (multiple * App.LotteryCalcProject.PushOneBonus -
                                    (allInvestment + investment)) / (allInvestment + investment)
                        });
                        for (int t = 0; t < App.LotteryCalcProject.PushPlanCount -1; t++)
                        {
                            SLotteryCalculator lastRow = chain.Last();
                            // The next multiplier is the previous row's whole bonus over the cost
                            // of one unit stake, so each stake equals the bonus just won. These
                            // rows get no issue text, and their allInvestment and getProfit count
                            // only the starting stake.
                            double nextMultiple = lastRow.profit /
                                (App.LotteryCalcProject.PushOneCost *
                                        App.LotteryCalcProject.PushNumberCount);
                            chain.Add(new SLotteryCalculator()
                            {
                                multiple = nextMultiple,
                                investment = nextMultiple * App.LotteryCalcProject.PushOneCost *
                                        App.LotteryCalcProject.PushNumberCount,
                                allInvestment = allInvestment + investment,
                                profit = nextMultiple * App.LotteryCalcProject.PushOneBonus,
                                getProfit = nextMultiple * App.LotteryCalcProject.PushOneBonus -
                                        (allInvestment + investment),
                                repay = (nextMultiple * App.LotteryCalcProject.PushOneBonus -
                                        (allInvestment + investment)) /
                                        (allInvestment + investment)
                            });
                        }

                        // Accepts the first multiplier, in 0.01 steps, whose last chain row nets
                        // at least PushConstProfit. Example with PushOneCost 2, PushNumberCount 1,
                        // PushOneBonus 4, PushPlanCount 2, PushConstProfit 10: row two's
                        // multiplier is 2m and it nets 8m - 2m = 6m. The value 1.66 gives 9.96, so
                        // m near 1.67 is the first to pass.
                        if (chain.Last().getProfit < App.LotteryCalcProject.PushConstProfit)
                        {
                            continue;
                        }
                        // Only the first row's stake counts, since the later stakes in the chain
                        // are paid from its winnings.
                        allInvestment = allInvestment + chain.First().investment;
                        chain.ForEach(row=>calcRows.Add(row));
                        // The rows are already in calcRows, so this only empties the list for the
                        // next cycle.
                        chain.Clear();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Messages.ShowBox(null, ex.Message,
                    "温馨提示", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void CalculationRepay()
        {
        }
    }
}
