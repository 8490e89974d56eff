/*
 * Drives the startup and shutdown of the main window. Loading hooks window closing and the core's
 * rendered event, loads saved settings, and opens any WinType 0 popup on its own thread, recording
 * in _threadOpenComplete when that popup has loaded. When the main window has rendered, the
 * handler waits for that flag, then shows the WinType 1 and WinType 2 popups one after another as
 * modal dialogs. It then runs the image display and starts image and lottery updates once that
 * display unloads. Closing asks for confirmation, saves settings and ends the process.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using kwBasemo;
using kwBasety.Classs;
using ixdaDex;
using ixdaDex.EjectWin;
using kwCon;
using kwControl;
using kwControl.WebPanel;

namespace ixdaDex.ViewModel
{
    public class LoadMainWin
    {
        /// <summary>
        /// Written by the popup thread's Loaded handler and polled by the rendered handler; it
        /// stays false until the WinType 0 popup has loaded, or is set at once when there is no
        /// such popup.
        /// </summary>
        private bool _threadOpenComplete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Loading(Window appWindow)
        {
            appWindow.Closing += appWindow_Closing;
            App.AppCoreProject.MainWindowIsRenderedEvent += AppCoreProject_MainWindowIsRenderedEvent;
            ISetingInfo iSetingInfo = new SetingInfo();
            iSetingInfo.GetMenu();
            iSetingInfo.GetPlanSearch();
            iSetingInfo.GetQqSendPlanBet();
            iSetingInfo.GetQqSendPlanTest();
            iSetingInfo.GetBonusPlanTest();
            iSetingInfo.GetLotteryCalc();
            // Only the first eject with WinType 0 is used; any others of that type are ignored.
            var appEject = App.AppCoreProject.AppEjects.FirstOrDefault(p => p.WinType == 0);
            if (appEject != null)
            {
                // Topmost stays true until the rendered handler clears it after the popup has
                // loaded.
                Application.Current.MainWindow.Topmost = true;
                var thread = new ThreadEjectWin();
                thread.WindowOpenComplete += delegate
                {
                    _threadOpenComplete = true;
                };
                thread.ShowEjectWin(appEject);
            }
            else
            {
                // With no popup to wait for, the rendered handler can go on without polling.
                _threadOpenComplete = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void AppCoreProject_MainWindowIsRenderedEvent(object sender, EventArgs e)
        {
            // Checks every 20 ms until the popup thread reports its window loaded; with no WinType
            // 0 eject the flag is already true and the loop is skipped.
            while (!_threadOpenComplete)
            {
                Thread.Sleep(20);
            }
            Application.Current.MainWindow.Topmost = false;
            var appEject = App.AppCoreProject.AppEjects.FirstOrDefault(p => p.WinType == 1);
            if (appEject != null)
            {
                var extensionWin = new Extension
                {
                    Width = appEject.WinWidth,
                    Height = appEject.WinHeight,
                    Title = appEject.WinTitle,
                    Content = new FrameSite(appEject.ContentUri),
                    Owner = Application.Current.MainWindow,
                };
                // ShowDialog blocks until the dialog closes, so the WinType 2 message below
                // appears only afterwards.
                extensionWin.ShowDialog();
            }
            appEject = App.AppCoreProject.AppEjects.FirstOrDefault(p => p.WinType == 2);
            if (appEject != null)
            {
                var msg = new MessageWin(appEject.ContentText, appEject.ContentUri)
                {
                    Width = appEject.WinWidth,
                    Height = appEject.WinHeight,
                    Title = appEject.WinTitle,
                    Owner = Application.Current.MainWindow,
                };
                msg.ShowDialog();
            }
            var avderImg = new AvderBorder();
            // The updates start only after the image display raises UnloadedCompleted, so they
            // begin after the popups above have been shown.
            avderImg.UnloadedCompleted += delegate
            {
                App.AppCoreProject.AllAdverWinComplete = true;
                var upAppImgs = new UpAppImgs();
                upAppImgs.StartUp();
                var upLottery = new UpLottery();
                upLottery.StartUpDate();
            };
            avderImg.StartDisImg();
            App.AppCoreProject.AllAdverWinComplete = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void appWindow_Closing(object sender, CancelEventArgs e)
        {
            var msg = string.Format("您确定要退出软件程序进入Windows桌面吗？");
            if (Messages.ShowBox(null, msg, "退出软件确认", MessageBoxButton.OKCancel, MessageBoxImage.Question) ==
                MessageBoxResult.OK)
            {
                // The finally runs Environment.Exit(0) even if a save throws, so the process ends
                // once the user confirms.
                try
                {
                    ISetingInfo iSet = new SetingInfo();
                    iSet.SetApp();
                    iSet.SetMenu();
                    iSet.SetPlan();
                    iSet.SetPlanSearch();
                    iSet.SetQqSendPlanBet();
                    iSet.SetQqSendPlanTest();
                    iSet.SetBonusPlanTest();
                    iSet.SetLotteryCalc();
                    foreach (var itemPlanTest in App.PlanTestProject.AllPlanTestItems)
                    {
                        // Only tabs whose content is a TestTemplate carry a PlanTestItem as
                        // DataContext; other tabs are skipped.
                        if (itemPlanTest.Content is ViewPlanTest.TestTemplate)
                        {
                            var planTest = (PlanTestItem)((ViewPlanTest.TestTemplate)itemPlanTest.Content).DataContext;
                            iSet.SetPlanTestBet(planTest);
                        }
                    }
                }
                finally
                {
                    Environment.Exit(0);
                }
            }
            else
            {
                // Cancelling the event keeps the window open when the user does not press OK.
                e.Cancel = true;
            }
        }
    }
}
