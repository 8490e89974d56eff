/*
 * Three separate probability calculators, each run by its own button, read numbers from their own
 * text boxes and write one result line. Each takes the chance of a hit per draw as the hit count
 * over the total count and refuses a hit count above the total. Any parse error or other exception
 * becomes the same tip.
 */
using kwBasemo;
using kwBasemo.ClassTypes;
using System;
using System.Windows;
using System.Windows.Controls;
using kwControl;

namespace ixdaDex.ViewTools
{
    /// <summary>
    /// LotteryProbaCalc.xaml 的交互逻辑
    /// </summary>
    public partial class LotteryProbaCalc : UserControl
    {
        public LotteryProbaCalc()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int allCount = int.Parse(TB_AllNumberCount1.Text);
                int count = int.Parse(TB_NumberCount1.Text);
                int cycle = int.Parse( TB_CycleCount1.Text);

                if (count > allCount)
                {
                    Messages.ShowTip("中奖次数不能大于本金总数!", this);
                    return;
                }
                // Adding 0.0 forces floating division, so 1 of 10 gives 0.1 rather than 0.
                double proba =(count+0.0) / allCount;

                // Chance of at least one hit in cycle independent draws. For rate 0.1 and 5 draws
                // this is 1 - 0.9^5 = 0.40951, which P8 shows as a percentage with eight decimals.
                double chance = 1- Math.Pow(1 - proba, cycle);

                TB_CalcResult1.Text = "概率:" + chance.ToString("P8");
            }
            catch (Exception)
            {
                Messages.ShowTip("参数错误", this);
            }
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                int allCount = int.Parse(TB_AllNumberCount2.Text);
                int count = int.Parse(TB_NumberCount2.Text);
                double probaN = double.Parse(TB_ProbaN1.Text);

                if (count > allCount)
                {
                    Messages.ShowTip("中奖次数不能大于本金总数!", this);
                    return;
                }
                double proba = (count + 0.0) / allCount;

                // A target above 1 can never be reached, and a zero hit rate never raises chance, so
                // either would loop forever. A target of 0 or less passes and yields 1 draw,
                // because the loop body always runs once.
                if (probaN > 1 || (proba <= 0 && probaN > 0))
                {
                    Messages.ShowTip("参数错误", this);
                    return;
                }

                int cycle = 0;
                double chance = 0;
                // Finds the fewest draws whose chance of at least one hit reaches probaN. For rate
                // 0.1 and target 0.5, 6 draws give 0.4686 and 7 give 0.5217, so the result is 7.
                do
                {
                    cycle++;
                    chance = 1 - Math.Pow(1 - proba, cycle);
                } while (chance < probaN);

                TB_CalcResult2.Text = string.Format("循环次数:{0}", cycle);
            }
            catch (Exception)
            {
                Messages.ShowTip("参数错误", this);
            }
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            try
            {
                int allCount = int.Parse(TB_AllNumberCount3.Text);
                int count = int.Parse(TB_NumberCount3.Text);
                int cycle = int.Parse(TB_CycleCount3.Text);

                if (count > allCount)
                {
                    Messages.ShowTip("中奖次数不能大于本金总数!", this);
                    return;
                }
                // Finds the largest run length k with ratio^k not above cycle; the decrement
                // undoes the step that went past it. With 1 of 10 and cycle 1000, the powers 10,
                // 100 and 1000 pass and 10000 fails, giving 3.
                double ratio = allCount / (count + 0.0);
                int winCount = 0;
                double sampleCount = 0;
                do
                {
                    winCount++;
                    sampleCount = Math.Pow(ratio, winCount);
                } while (sampleCount <= cycle && winCount <= cycle);
                winCount--;

                // Same search for runs of misses, using the miss rate. With 1 of 10 and cycle 1000
                // the ratio is 10/9, and 10/9^65 is about 942 while ^66 is about 1047, giving 65.
                // When count equals allCount the ratio is infinite and the result is 0.
                ratio = allCount / (allCount - count + 0.0);
                int loseCount = 0;
                sampleCount = 0;
                do
                {
                    loseCount++;
                    sampleCount = Math.Pow(ratio, loseCount);
                } while (sampleCount <= cycle && loseCount <= cycle);
                loseCount--;

                TB_CalcResult3.Text = string.Format("连中次数:{0} 连挂次数:{1}", winCount, loseCount);
            }
            catch (Exception)
            {
                Messages.ShowTip("参数错误", this);
            }
        }
    }
}
