/*
 * Shows all plan items of the current project as formatted text, and rebuilds that text when the
 * plan project reports a finished formula change or the user presses refresh. Each rebuild clears
 * and hides the box, copies the plan items on the UI thread, waits a short delay on a background
 * task, formats them, then switches back to the UI thread to show the result. Closing only hides
 * the window, so the instance and its event subscription stay alive, and rebuild requests made
 * while it is hidden are ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using kwBasety.Classs;
using kwControl;
using kwControl.HelpWindow;
using kwControl.WinformPanel;
using kwControl.Controls;
using kwCplan;
using System.Threading.Tasks;
using System.Threading;

#pragma warning disable 1591

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// AllPlanUpWin.xaml 的交互逻辑
    /// </summary>
    public partial class AllPlanUpWin : HelpWindow
    {
        /// <summary>
        /// 窗口初始化
        /// </summary>
        public AllPlanUpWin()
        {
            InitializeComponent();
            this.Title = string.Format("{0}投注计划",App.AppCoreProject.GameType.ToDescription().Replace("投注公式",""));
            this.ContentRendered += this.AllPlanUpWin_ContentRendered;
        }
        private void AllPlanUpWin_ContentRendered(object sender, EventArgs e)
        {
            base.DataContext = App.AppCoreProject;
            // Because closing only hides the window, this handler stays attached while the window
            // is hidden.
            App.PlanProject.FormulaComplete += new System.EventHandler(PlanProject_FormulaComplete);
            this.Closing += new System.ComponentModel.CancelEventHandler(AllPlanUpWin_Closing);
            //窗口显示出来后，处理文本框中的投注计划，使数据.
            StartDisAllPlan(300);
        }
        void AllPlanUpWin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.TB_DisPlanTexst.ClearText();
            this.Hide();
            // Cancelling the close keeps the instance alive so it can be shown again, and clearing
            // the text first means stale plans are not seen on reopening.
            e.Cancel = true;
        }
        private void PlanProject_FormulaComplete(object sender, EventArgs e)
        {
            //界面数据改变完成事件，－－有双倍的事件，导致投注改变，可能会多次调用，延迟处理，
            StartDisAllPlan(500);
        }
        //延迟处理
        internal void StartDisAllPlan(int delayTime)
        {
            // A hidden window skips the work, so change events raised while it is closed cost
            // nothing.
            if (this.IsVisible)
            {
                TB_DisPlanTexst.ClearText();
                TB_DisPlanTexst.Visibility = Visibility.Hidden;
                List<PlanItem> planList = new List<PlanItem>();
                // Invoke runs synchronously, so planList is complete before the task starts; each
                // entry's UserControl DataContext must be a PlanItem or the cast throws.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    for (int k = 0; k < App.PlanProject.AllPlanItems.Count; k++)
                    {
                        PlanItem planItem = (PlanItem)((UserControl)App.PlanProject.AllPlanItems[k].Content).DataContext;
                        planList.Add(planItem);
                    }
                }), null);
                // Earlier calls are not cancelled: two changes 200 ms apart start two tasks, and
                // whichever finishes last decides the shown text.
                Task.Factory.StartNew(() =>
                {
                    DisPlanGroupText(planList, delayTime);
                });
            }
        }
        /// <summary>
        /// 延迟后格式化投注计划文本并显示
        /// </summary>
        void DisPlanGroupText(List<PlanItem> planList, int delayTime)
        {
            // Any exception from formatting or the UI update is swallowed, so a failed rebuild
            // leaves the box hidden and empty from the earlier clear.
            try
            {
                Thread.Sleep(delayTime);//延迟执行
                ICplan cplan = new Cplan();
                List<string> planTexts = cplan.FormulaInterfaceFormatText(App.AppCoreProject.GameTypeGroup, planList);

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    // 更新UI操作; the text is replaced, so a second refresh does not repeat the plans.
                    TB_DisPlanTexst.ClearText();
                    TB_DisPlanTexst.Visibility = Visibility.Visible;
                    for (int k = 0; k < planTexts.Count; k++)  //拼凑每一个投注组的文本
                    {
                        TB_DisPlanTexst.AppendText(planTexts[k]);
                    }
                    GC.Collect();
                }), null);
            }
            catch (Exception)
            {

            }
        }

        private void Button_Click_Copy(object sender, RoutedEventArgs e)
        {
            try
            {
                // Another process can hold the clipboard, so SetDataObject may throw, and the
                // catch turns that into a failure tip.
                System.Windows.Clipboard.SetDataObject(this.TB_DisPlanTexst.GetText()); //加到剪贴板
                Messages.ShowTip("文本复制成功！", this);
            }
            catch (Exception)
            {
                Messages.ShowTip("文本复制失败！", this);
            }
        }

        private void Button_Click_Refresh(object sender, RoutedEventArgs e)
        {
            StartDisAllPlan(300);
        }
    }
}
