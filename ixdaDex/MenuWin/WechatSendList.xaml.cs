/*
 * Lists the WeChat windows a plan can send to, bound to either the bet or the test send list that
 * the project owns, so changes here act on that shared list. On first render, a non-empty list is
 * checked with WeChatWindowStateTest, while an empty one starts a search instead. A search runs
 * RefreshWeChatWindow on a background thread that fills the list, then rebinds the grid and the
 * status text on the UI thread. While that thread is alive, select-all and a new refresh are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using kwControl.HelpWindow;
using kwCplan;

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// WechatSendList.xaml 的交互逻辑
    /// </summary>
    public partial class WechatSendList : HelpWindow
    {
        private List<CSendsList> _wechatSendsList;
        private ICplan _icPlan;
        private System.Threading.Thread _searchThread;

        public WechatSendList(int bindDataType)
        {
            InitializeComponent();
            _icPlan = new Cplan();
            // 0 binds the bet list and 1 the test list; each one prefixes the window title to
            // match.
            if (bindDataType == 0)
            {
                _wechatSendsList = App.PlanProject.PlanBetWechatSendsList;
                Title = "下注" + Title;
            }
            else if (bindDataType == 1)
            {
                _wechatSendsList = App.PlanTestProject.PlanTestWechatSendsList;
                Title = "测试" + Title;
            }
            DG_SendWechatlist.ItemsSource = _wechatSendsList;
            DG_SendWechatlist.LoadingRow += DG_SendWechatlist_LoadingRow;
            ContentRendered += WeChatSendList_ContentRendered;
        }

        private void DG_SendWechatlist_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number, so row index 0 is labelled 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void WeChatSendList_ContentRendered(object sender, EventArgs e)
        {
            if (_wechatSendsList.Count >= 1)
                _icPlan.WeChatWindowStateTest(_wechatSendsList);
            else
                RefreshWindow();
        }

        /// <summary>
        /// 全选，全不选
        /// </summary>
        private void Button_Click_SendItemChoice(object sender, RoutedEventArgs e)
        {
            // Tag "1" selects every item; any other tag clears them all.
            var isChoice = (((Button) sender).Tag.ToString() == "1");
            // The list is left alone while a search is still filling it.
            if (_searchThread != null && _searchThread.IsAlive) return;
            foreach (CSendsList sendItem in _wechatSendsList)
                sendItem.IsSend = isChoice;
        }

        /// <summary>
        /// 重新捕获微信窗口
        /// </summary>
        private void Button_Click_RefreshWechatWin(object sender, RoutedEventArgs e)
        {
            RefreshWindow();
        }

        /// <summary>
        /// 刷新窗口+线程
        /// </summary>
        private void RefreshWindow()
        {
            // A search still running is let finish; a second one would fill the list with it.
            if (_searchThread != null && _searchThread.IsAlive) return;
            // Clearing here empties the project's own list, since the field refers to it rather
            // than to a copy.
            _wechatSendsList.Clear();
            TB_qqWinTestTip.Text = "正在搜查微信窗口,请稍后..........";
            // The grid is unbound while the worker thread fills the list, and rebound afterwards
            // on the UI thread.
            DG_SendWechatlist.ItemsSource = null;
            _searchThread = new System.Threading.Thread(StartSearch);
            // A background thread does not keep the process alive if the app exits mid-search.
            _searchThread.IsBackground = true;
            _searchThread.Start();
        }

        //开始线程
        private void StartSearch()
        {
            _icPlan.RefreshWeChatWindow(_wechatSendsList);
            Application.Current.Dispatcher.Invoke(new System.Action(() =>
            {
                // Called from the UI thread while the worker waits in Invoke; the worker ends once
                // Invoke returns.
                DG_SendWechatlist.ItemsSource = _wechatSendsList;
                // Empty text when at least one window was found, otherwise a prompt to reopen
                // WeChat.
                TB_qqWinTestTip.Text = _wechatSendsList.Count >= 1 ? "" : "找不到微信窗口，请重新打开";
                GC.Collect();
            }), new object[] { });
        }
    }
}
