/*
 * Runs a one-off lottery data collection from a window. Clicking OK pauses the project's automatic
 * lottery updates, then after a random delay a thread-pool timer asks the web service for the
 * current game type's lottery list. The completion handler may run off the UI thread, so it goes
 * through the dispatcher to replace local lottery data and show success, or to offer a retry on
 * any error. The saved auto-update flag is written back on success and again when the window
 * closes. The open flag stops a late timer or reply from touching a closed window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using elreTra;
using elreTra.ProtocolArgs;
using kwControl.HelpWindow;

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// LotteysTest.xaml 的交互逻辑
    /// </summary>
    public partial class LotteysTest : HelpWindow
    {
        #region 私有变量

        /// <summary>
        ///窗体是否打开
        /// </summary>
        private bool _isThisOpen = false;
        /// <summary>
        /// Auto-update setting as it was before the first OK click; null means nothing has been
        /// saved yet, so Closing leaves the setting alone.
        /// </summary>
        private bool? _savedAutoUp = null;
        /// <summary>
        /// The one-shot collection timer, held here so it is not collected before it fires.
        /// </summary>
        private Timer _timer;

        #endregion 私有变量

        #region 构造函数

        public LotteysTest()
        {
            InitializeComponent();
            _isThisOpen = true;
            _savedAutoUp = null;
            // Closing both marks the window as shut and restores the auto-update setting if a
            // collection was started.
            this.Closing += LotteysTest_Closing;
        }

        private void LotteysTest_Closing(object sender, CancelEventArgs e)
        {
            _isThisOpen = false;
            if (_savedAutoUp.HasValue)
            {
                App.AppCoreProject.AutoUpLottery = _savedAutoUp.Value;
            }
        }

        #endregion 构造函数

        #region UI事件

        private void BT_OK_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until the failure path re-enables it as Retry, so a second
            // request cannot start while one is pending.
            BT_OK.IsEnabled = false;
            P_ProgressBarTip.Visibility = Visibility.Visible;
            // Save the current setting before forcing it off, on the first try only, as a retry
            // would save the forced false; the fetch runs with auto-updates paused so they do not
            // overlap.
            if (!_savedAutoUp.HasValue)
                _savedAutoUp = App.AppCoreProject.AutoUpLottery;
            App.AppCoreProject.AutoUpLottery = false;
            // The callback runs on a thread-pool thread; it only builds and sends the request, and
            // only while the window is still open.
            _timer = new Timer(delegate
            {
                if (_isThisOpen)
                {
                    var downUriStr = App.HelpwinPathProject._WebAppUri +"CL_UpdateOpenLottery";
                    var downServer = new WebSerApp();
                    downServer.DownCompleted += web_DownCompleted;
                    var downPars = new Dictionary<string, string>();
                    downPars.Add("gameType", App.AppCoreProject.GameType.ToString());
                    // The request carries only the game type; the reply arrives through
                    // web_DownCompleted.
                    downServer.SerDownAsyn<List<LotteryItem>>(downUriStr, downPars);
                }
            });
            // One-shot: due after 3000 to 6999 ms, since Next excludes the upper bound, and never
            // repeating because the period is Infinite; each click replaces _timer with a new one.
            _timer.Change(new Random().Next(3000, 7000), Timeout.Infinite);
        }

        /// <summary>
        /// 数据下载完成事件
        /// </summary>
        /// <param name="e"></param>
        private void web_DownCompleted(object sender, ServerArgs e)
        {
            // Detach first so this WebSerApp instance does not call back here again.
            e.Source.DownCompleted -= web_DownCompleted;
            try
            {
                if (_isThisOpen)
                {
                    // The downloaded list is passed as sender; a non-empty error text or a null
                    // list both reach the failure UI through the throw below.
                    if (string.IsNullOrEmpty(e.Error) && sender != null)
                    {
                        // Replacing the data and updating the controls must happen on the UI
                        // thread, hence the dispatcher.
                        Application.Current.Dispatcher.Invoke(new System.Action(() =>
                        {
                            LotteryHelper.ReplaceLotteryData((List<LotteryItem>) sender, false);
                            Text_Tip.Text = "采集成功";
                            P_ProgressBarTip.Visibility = Visibility.Collapsed;
                            BT_OK.Visibility = Visibility.Collapsed;
                            BT_Close.Content = "关闭窗口";
                            // Success restores the saved setting at once; after a failure it stays
                            // off until a later success or the window closes.
                            if (_savedAutoUp.HasValue)
                            {
                                App.AppCoreProject.AutoUpLottery = _savedAutoUp.Value;
                            }
                        }), new object[] { });
                    }
                    else
                        throw new Exception("服务器错误,请稍后重试!");
                }
            }
            catch (Exception)
            {
                // Failure keeps the window open and turns OK into a retry; AutoUpLottery stays
                // false meanwhile.
                Application.Current.Dispatcher.Invoke(new System.Action(() =>
                                {
                                    Text_Tip.Text = "采集失败";
                                    P_ProgressBarTip.Visibility = Visibility.Collapsed;
                                    BT_OK.Content = "重试";
                                    BT_OK.IsEnabled = true;
                                }), new object[] { });
            }
        }

        private void BT_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion UI事件

    }
}
