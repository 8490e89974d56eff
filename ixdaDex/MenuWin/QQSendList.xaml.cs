/*
 * A window showing a checkable list of QQ chat windows. The constructor argument binds it to
 * either the plan project's send list or the test project's send list. On first render, a
 * non-empty list has its window states tested through ICplan, and an empty list triggers a
 * refresh. A refresh clears the list, fills it through ICplan.RefreshQQWindow on a background
 * thread, then rebinds the grid on the UI thread. While that thread is alive, the select-all
 * buttons and further refreshes leave the list alone.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using kwBasemo;
using kwCplan;
using System;

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// 群窗口列表
    /// </summary>
    public partial class QQSendList
    {
        private List<CSendsList> _qqSendsList;
        private ICplan _icPlan;
        private Thread _searchThread;//后台线程

        //参数bindDataType 0方案窗口 1测试窗口
        public QQSendList(int bindDataType)
        {
            InitializeComponent();
            _icPlan = new Cplan();
            // Any value other than 0 or 1 leaves _qqSendsList null, and the ContentRendered
            // handler would then throw on Count.
            if (bindDataType == 0)
            {
                _qqSendsList = App.PlanProject.PlanBetQQSendsList;
                Title = @"方案群窗口列表 " + Title;
            }
            else if (bindDataType == 1)
            {
                _qqSendsList = App.PlanTestProject.PlanTestQQSendsList;
                Title = @"测试群窗口列表 " + Title;
            }
            //绑定信息
            DG_SendQQlist.ItemsSource = _qqSendsList;
            DG_SendQQlist.LoadingRow += DG_SendQQlist_LoadingRow;

            ContentRendered += QQSendList_ContentRendered;
            Closing += QQSendList_Closing;
        }

        private void QQSendList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Owner.Opacity = 1;
        }

        private void DG_SendQQlist_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, so the first row is labelled 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void QQSendList_ContentRendered(object sender, EventArgs e)
        {
            if (_qqSendsList.Count >= 1)
            {
                _icPlan.QQWindowStateTest(_qqSendsList);
            }
            else
            {
                RefreshWindow();
            }
        }

        private void Button_Click_SendItemChoice(object sender, RoutedEventArgs e)
        {
            // A button whose Tag is "1" ticks every entry; any other Tag clears them all.
            bool isChoice = ((Button)sender).Tag.ToString() == "1";
            // The list is left alone while a detection is still filling it.
            if (_searchThread != null && _searchThread.IsAlive) return;
            foreach (var qqSend in _qqSendsList)
            {
                qqSend.IsSend = isChoice;
            }
        }

        private void Button_Click_RefreshQQWin(object sender, RoutedEventArgs e)
        {
            RefreshWindow();
        }

        private void RefreshWindow()
        {
            // A detection still running is let finish; a second one would fill the list with it.
            if (_searchThread != null && _searchThread.IsAlive) return;
            // The field refers to the project's own list, so clearing it empties that list for the
            // whole application; the grid is unbound while the worker fills it.
            _qqSendsList.Clear();
            TB_qqWinTestTip.Text = "正在检测QQ窗口，请稍后...";
            DG_SendQQlist.ItemsSource = null;
            _searchThread = new Thread(StartSearch) { IsBackground = true };
            _searchThread.Start();
        }

        private void StartSearch()
        {
            _icPlan.RefreshQQWindow(_qqSendsList);
            Application.Current.Dispatcher.Invoke((Action)ThreadEnd);
        }

        private void ThreadEnd()
        {
            // Runs inside the worker's own Invoke; the worker ends once this returns.
            DG_SendQQlist.ItemsSource = _qqSendsList;
            // An empty result replaces the waiting tip with a prompt to detect again; a non-empty
            // result clears the tip.
            TB_qqWinTestTip.Text = _qqSendsList.Count >= 1 ? "" : "没有检测到QQ窗口，请重新检测！";
            GC.Collect();
        }
    }
}
