/*
 * Lets the user enter a gift amount bound to the plan project's send setup. From there the user
 * can open the formula search for the current plan, switch to another promotion window, or open
 * web pages. The window dims its owner while open, and its Closing handler restores the owner's
 * opacity, so every path that closes it resets the owner to full opacity.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using kwControl.Controls;
using System.Diagnostics;
using kwControl;
using kwBasety.Classs;
using kwControl.WinformPanel;
using kwControl.HelpWindow;
using kwBasemo;
using ixdaDex.ViewModel;
using ixdaDex.ViewPlan;

#pragma warning disable 1591

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// Promises.xaml 的交互逻辑
    /// </summary>
    public partial class Promises : HelpWindow
    {
        public delegate void childclose();
        private int sleepTime;

        Promises openImg;
        LucklyFormula search;
        /// <summary>
        /// 页面初始化
        /// </summary>
        public Promises()
        {
            InitializeComponent();
            this.ContentRendered += this.SendPlanSetUp_ContentRendered; //设置加载完成事件
            this.Closing += this.PromisesWindow_Closing;
        }

        private void PromisesRMB_GotFocus(object sender, RoutedEventArgs e)
        {
            // Every focus wipes the field, so the amount must be typed again each time the field
            // is entered.
            if (null != this.PromisesRMB)
                this.PromisesRMB.Text = "";
        }

        /// <summary>
        /// 窗口加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendPlanSetUp_ContentRendered(object sender, EventArgs e)
        {
            base.DataContext = App.PlanProject.QQSendPlanBetSetUp;
        }

        /// <summary>
        /// 打开公式搜索界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BT_OpenSearch_Click(object sender, RoutedEventArgs e)
        {
            //记录原计划的公式个数
            if (this.PromisesRMB.Text != "")
            {

                // Closing first lets the Closing handler restore the owner's opacity before the
                // search dialog dims the main window.
                this.Close();
                int showindex = App.PlanProject.NowPlanItemIndex;
                ItemTemplate itemTemplate = (ItemTemplate)App.PlanProject.AllPlanItems[showindex].Content;
                PlanItem planItem = (PlanItem)itemTemplate.DataContext;
                // The count taken before the search shows whether formulas were added: with 3
                // before and 5 after, FormulaIndex becomes 3, the old count.
                int formulaCount = planItem.FormulaItems.Count;
                search = new LucklyFormula(planItem, 5);
                search.Owner = System.Windows.Application.Current.MainWindow;
                search.Owner.Opacity = 0.7;
                // ShowDialog blocks until the search window closes, so the comparison below sees
                // the final formula list.
                search.ShowDialog();
                //转换为原计划－－才进行公式排序
                if (planItem.FormulaItems.Count > formulaCount)
                    planItem.FormulaIndex = formulaCount;
            }
            else
            {
                Messages.ShowTip("请输入赠送的彩金！", this);
                this.PromisesRMB.Focus();
            }
        }

        internal void closethis()
        {
            this.Owner.Opacity = 1;
            this.Close();
        }

        void PromisesWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Owner must be set by whoever opens this window, because a null owner makes closing
            // throw.
            this.Owner.Opacity = 1;
        }
        /// <summary>
        /// 跳转打开推荐玩法的网址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BT_Textlink(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the operating system open the address in the default browser.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.promo.example/kwlivestart.html") { UseShellExecute = true });
        }

        /// <summary>
        /// 恢复原彩金系统
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BT_HuanYuan_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            Window votivePromises = new VotivePromises();
            votivePromises.Owner = System.Windows.Application.Current.MainWindow;
            // This is set after Close because the Closing handler has just reset opacity to 1; in
            // the reverse order the dim would be undone.
            this.Owner.Opacity = .70;
            votivePromises.ShowDialog();
        }

        private void MenuItem_Click_Help(object sender, RoutedEventArgs e)
        {
            ExtendedFun.OpenUri("http://www.promo.example");
        }
    }
}
