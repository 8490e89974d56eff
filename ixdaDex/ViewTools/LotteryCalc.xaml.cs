/*
 * Plans a run of lottery bets issue by issue and shows them in a grid with numbered rows. Each
 * issue's multiplier is sized so that a win at that issue still meets a target. The button clears
 * the rows and then runs either a fixed-profit search or a return-rate search, chosen by the
 * shared project's IsCheckProfit flag. Both searches read their settings from
 * App.LotteryCalcProject, which Loaded also sets as the data context. Both also sum the rows
 * already added to get earlier spending, so rows must be built in issue order.
 */
using kwBasemo;
using kwBasemo.ClassTypes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using kwControl;

namespace ixdaDex.ViewTools
{
    /// <summary>
    /// LotteryCalc.xaml 的交互逻辑
    /// </summary>
    public partial class LotteryCalc : UserControl
    {

        /// <summary>
        /// Created before InitializeComponent and bound on Loaded. It is refilled on every button
        /// press, and the searches also read it back to total earlier stakes.
        /// </summary>
        private ObservableCollection<SLotteryCalculator> calcRows;
        public LotteryCalc()
        {
            calcRows = new ObservableCollection<SLotteryCalculator>();
            InitializeComponent();
            DG_DataGrid.LoadingRow +=
                    new EventHandler<DataGridRowEventArgs>(DG_DataGrid_LoadingRow);
            this.Loaded += LotteryCalc_Loaded;
        }

        private void DG_DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void LotteryCalc_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = App.LotteryCalcProject;
            DG_DataGrid.ItemsSource = calcRows;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clearing matters beyond display: the searches sum investment over calcRows, so
            // leftover rows would count as earlier spending.
            calcRows.Clear();
            if (App.LotteryCalcProject.IsCheckProfit)
            {
                CalculationProfit();
            }
            else
            {
                CalculationRepay();
            }
        }

        private void CalculationProfit()
        {
            try
            {
                // Declared outside the issue loop and never reset, so each issue's search starts
                // at the previous issue's multiplier and multipliers never fall.
                double count = 1;
                for (int i = 0; i < App.LotteryCalcProject.PlanCount; i++)
                {
                    double profit = -1;
                    // Cost of all earlier issues, taken from the rows added so far; 0 for the
                    // first issue.
                    double allInvestment = calcRows.Select(n => n.investment).Sum();
                    // Raises the multiplier until a win at this issue, after paying for it and
                    // every earlier issue, leaves at least ConstProfit. Example with OneCost 2,
                    // NumberCount 1, OneBonus 10, ConstProfit 5: issue 1 nets 10 - 2 = 8 and issue
                    // 2 nets 10 - 4 = 6. Issue 3 nets only 10 - 6 = 4, so it moves to multiplier 2
                    // and nets 20 - 8 = 12.
                    while (profit < App.LotteryCalcProject.ConstProfit)
                    {
                        double investment = allInvestment + (count * App.LotteryCalcProject.OneCost *
                                    App.LotteryCalcProject.NumberCount);
                        // Cumulative cost grows with every step, so this cap ends a search the
                        // bonus can never win. The exception skips all later issues, and rows
                        // already added stay in the grid.
                        if (investment >= 1000000)
                        {
                            throw new Exception("想被玩死了？也没这样死的！");
                        }
                        profit = (count * App.LotteryCalcProject.OneBonus -
                                    investment);
                        if (profit < App.LotteryCalcProject.ConstProfit)
                        {
                            count++;
                        }
                    }
                    // The row repeats the loop's final figures: this issue's stake, the cumulative
                    // stake, the gross bonus, the net after all stakes, and that net over the
                    // cumulative stake as a plain ratio.
                    calcRows.Add(new SLotteryCalculator
                    {
                        iusse = (i + 1).ToString(),
                        multiple = count,
                        investment = count * App.LotteryCalcProject.OneCost *
                                App.LotteryCalcProject.NumberCount,
                        allInvestment = allInvestment + (count * App.LotteryCalcProject.OneCost *
                                App.LotteryCalcProject.NumberCount),
                        profit = count * App.LotteryCalcProject.OneBonus,
                        getProfit = count * App.LotteryCalcProject.OneBonus -
                                (allInvestment + (count * App.LotteryCalcProject.OneCost *
                                App.LotteryCalcProject.NumberCount)),
                        repay = (count * App.LotteryCalcProject.OneBonus -
                                (allInvestment + (count * App.LotteryCalcProject.OneCost *
                                App.LotteryCalcProject.NumberCount))) /
                                (allInvestment + (count * App.LotteryCalcProject.OneCost *
                                App.LotteryCalcProject.NumberCount))
                    });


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
            try
            {
                // Carried across issues without reset, as in the profit search.
                int count = 1;
                for (int i = 0; i < App.LotteryCalcProject.PlanCount; i++)
                {
                    double repay = -1;
                    double allInvestment = calcRows.Select(n => n.investment).Sum();
                    while (repay < App.LotteryCalcProject.Repay)
                    {
                        double investment = allInvestment + (count * App.LotteryCalcProject.OneCost *
                            App.LotteryCalcProject.NumberCount);
                        if (investment >= 1000000)
                        {
                            throw new Exception("想被玩死了？也没这样死的！");
                        }
                        // Return in percent: net after all stakes over the cumulative stake, times
                        // 100. Example with OneCost 2, NumberCount 1, OneBonus 10, Repay 50: issue
                        // 4 has 6 already spent. Multiplier 1 gives (10 - 8) / 8 * 100 = 25, so
                        // the search moves to multiplier 2, which gives (20 - 10) / 10 * 100 =
                        // 100.
                        repay = (count * App.LotteryCalcProject.OneBonus - investment) / investment * 100;
                        if (repay < App.LotteryCalcProject.Repay)
                        {
                            count++;
                        }
                    }
                    // The stored repay is the unscaled ratio, so in the example above it holds 1
                    // where the loop tested 100.
                    calcRows.Add(new SLotteryCalculator
                    {
                        iusse = (i + 1).ToString(),
                        multiple = count,
                        investment = count * App.LotteryCalcProject.OneCost *
                        App.LotteryCalcProject.NumberCount,
                        allInvestment = allInvestment + (count * App.LotteryCalcProject.OneCost *
                        App.LotteryCalcProject.NumberCount),
                        profit = count * App.LotteryCalcProject.OneBonus,
                        getProfit = count * App.LotteryCalcProject.OneBonus -
                        (allInvestment + (count * App.LotteryCalcProject.OneCost *
                        App.LotteryCalcProject.NumberCount)),
                        repay = (count * App.LotteryCalcProject.OneBonus -
                        (allInvestment + (count * App.LotteryCalcProject.OneCost *
                        App.LotteryCalcProject.NumberCount))) /
                        (allInvestment + (count * App.LotteryCalcProject.OneCost *
                        App.LotteryCalcProject.NumberCount))
                    });

                }
            }
            catch (Exception ex)
            {
                Messages.ShowBox(null, ex.Message,
                    "温馨提示", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
