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
        /// Rows shown in the grid. It is created before InitializeComponent so it already exists
        /// when Loaded binds it.
        /// </summary>
        private ObservableCollection<SLotteryCalculator> listSc;
        public LotteryPushCalc()
        {
            listSc = new ObservableCollection<SLotteryCalculator>();
            InitializeComponent();
            DG_DataGrid.LoadingRow +=
                    new EventHandler<DataGridRowEventArgs>(DG_DataGrid_LoadingRow);
            this.Loaded += LotteryCalc_Loaded;
        }

        private void DG_DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based row numbers.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void LotteryCalc_Loaded(object sender, RoutedEventArgs e)
        {
            // Binding is deferred to Loaded so the shared project settings are attached only once
            // the control is in the tree.
            this.DataContext = App.LotteryCalcProject;
            DG_DataGrid.ItemsSource = listSc;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            listSc.Clear();
            CalculationProfit();
        }

        /// <summary>
        /// For each round, raises a fractional multiple in steps of 0.01 until a chain of
        /// PushPlanCount rows ends with a net return of at least PushConstProfit. Only the first
        /// row's stake counts toward the running total for later rounds.
        /// </summary>
        private void CalculationProfit()
        {
            try
            {
                List<SLotteryCalculator> tls = new List<SLotteryCalculator>();
                double allInvestment = 0;
                // The loop runs for rounds 1 to PushCycle inclusive.
                for (int i = 1; i < App.LotteryCalcProject.PushCycle+1; i++)
                {
                    double multiple = 0;
                    double investment = 0;
                    while (true)
                    {
                        // Each trial rebuilds the chain from empty, so a rejected multiple leaves
                        // no rows behind.
                        tls.Clear();
                        multiple = multiple + 0.01;
                        investment = multiple * App.LotteryCalcProject.PushOneCost *
                            App.LotteryCalcProject.PushNumberCount;
                        // Caps the stake of a single trial so an unreachable target ends with a
                        // message instead of looping without end.
                        if (investment >= 1000000)
                        {
                            throw new Exception("想被玩死了？也没这样死的！");
                        }
                        tls.Add(new SLotteryCalculator()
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
                        // Each following row rolls the previous row's payout into a new multiple.
                        // Example: a payout of 19.5 at a unit cost of 2 x 5 gives 1.95. Every row
                        // in the chain measures against the same allInvestment + investment base.
                        for (int t = 0; t < App.LotteryCalcProject.PushPlanCount -1; t++)
                        {
                            SLotteryCalculator ffs = tls.Last();
                            double prft = ffs.profit /
                                (App.LotteryCalcProject.PushOneCost *
                                        App.LotteryCalcProject.PushNumberCount);
                            tls.Add(new SLotteryCalculator()
                            {
                                multiple = prft,
                                investment = prft * App.LotteryCalcProject.PushOneCost *
                                        App.LotteryCalcProject.PushNumberCount,
                                allInvestment = allInvestment + investment,
                                profit = prft * App.LotteryCalcProject.PushOneBonus,
                                getProfit = prft * App.LotteryCalcProject.PushOneBonus -
                                        (allInvestment + investment),
                                repay = (prft * App.LotteryCalcProject.PushOneBonus -
                                        (allInvestment + investment)) /
                                        (allInvestment + investment)
                            });
                        }

                        // The whole chain is judged by its last row's net result.
                        if (tls.Last().getProfit < App.LotteryCalcProject.PushConstProfit)
                        {
                            continue;
                        }
                        // Must run before the next round starts, because that round measures its
                        // net return against this total.
                        allInvestment = allInvestment + tls.First().investment;
                        tls.ForEach(list=>listSc.Add(list));
                        tls.Clear();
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
