/*
 * Shows a window with two notice tabs, each filled from a web request the first time it is shown.
 * Once the window is rendered, the tab given to the constructor is selected and loaded, and
 * switching tabs loads any tab whose list is still empty. GetAppEoticeDetailed stores each request
 * in _tabRequests by tab index, and web_DownCompleted looks the replying request up there to
 * choose which list gets the result. Picking a video entry opens its link.
 */
using elreTra;
using elreTra.ProtocolArgs;
using kwControl.HelpWindow;
using kwBasemo;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ixdaDex.TitleControl {
    /// <summary>
    /// 软件公告
    /// </summary>
    public partial class AppEoticeWin : HelpWindow {
        #region 构造
        /// <summary>
        /// 获取公告类型
        /// </summary>
        private int _eoticeType;
        /// <summary>
        /// The request of each tab, by tab index, so a reply fills the tab that asked for it.
        /// </summary>
        private WebSerApp[] _tabRequests = new WebSerApp[2];

        /// <summary>
        /// The tab index is only stored here; selecting the tab and loading its data wait for
        /// ContentRendered.
        /// </summary>
        public AppEoticeWin(int eoticeType) {
            InitializeComponent();

            this._eoticeType = eoticeType;
            this.ContentRendered += new EventHandler(AppEoticeWin_ContentRendered);
        }

        void AppEoticeWin_ContentRendered(object sender, EventArgs e) {
            this.LB_AppEoticeVideo.SelectionChanged += new SelectionChangedEventHandler(LB_AppEoticeVideo_SelectionChanged);

            // The start tab is selected before the tab handler is attached, so this does not fire
            // it; the direct call below then loads that tab once, passing null arguments that the
            // handler never reads.
            this.TB_MainTabControl.SelectedIndex = this._eoticeType;
            this.TB_MainTabControl.SelectionChanged += new SelectionChangedEventHandler(TB_MainTabControl_SelectionChanged);
            TB_MainTabControl_SelectionChanged(null, null);
        }

        void TB_MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            int tabIndex = this.TB_MainTabControl.SelectedIndex;
            // A tab is requested only while its list has no ItemsSource, so a filled tab is not
            // fetched again; indexes other than 0 and 1 do nothing.
            if (tabIndex == 0 && this.LB_AppEoticeMessage.ItemsSource == null) {
                GetAppEoticeDetailed(tabIndex);
            }
            else if (tabIndex == 1 && this.LB_AppEoticeVideo.ItemsSource == null) {
                GetAppEoticeDetailed(tabIndex);
            }
        }
        #endregion

        #region 请求
        private void GetAppEoticeDetailed(int index) {
            string uri = App.HelpwinPathProject._WebAppUri + "GetAppEotice.ashx";

            var parameter = new Dictionary<string, string>();
            parameter.Add("gameType", App.AppCoreProject.GameType.ToString());
            parameter.Add("type", index.ToString());

            elreTra.WebSerApp request = new elreTra.WebSerApp();
            request.DownCompleted += new WebSerApp.DelegateDownData(web_DownCompleted);
            // A newer request for the same tab replaces the stored one, so a reply from the older
            // request matches no slot and is dropped.
            _tabRequests[index] = request;
            request.SerDownAsyn<List<AppEoticeResult>>(uri, parameter);

            this.BT_UpWait.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The result goes to the tab that asked for it, even when another tab is selected by
        /// the time the data arrives.
        /// </summary>
        void web_DownCompleted(object sender, ServerArgs e) {
            e.Source.DownCompleted -= new WebSerApp.DelegateDownData(web_DownCompleted);

            if (string.IsNullOrEmpty(e.Error) && sender != null) {
                List<AppEoticeResult> result = (List<AppEoticeResult>)sender;
                // The lists are updated through the application dispatcher so the controls are
                // changed on their own thread; the slot lookup runs there too.
                Application.Current.Dispatcher.Invoke(new Action(() => {
                    int tabIndex = Array.IndexOf(_tabRequests, e.Source);
                    if (tabIndex == 0) {
                        this.BT_UpWait.Visibility = Visibility.Collapsed;

                        // Clearing ItemsSource before assigning the new list makes the control
                        // drop its old items and rebind.
                        this.LB_AppEoticeMessage.ItemsSource = null;
                        this.LB_AppEoticeMessage.ItemsSource = result;
                    }
                    else if (tabIndex == 1) {
                        this.BT_UpWait.Visibility = Visibility.Collapsed;

                        this.LB_AppEoticeVideo.ItemsSource = null;
                        this.LB_AppEoticeVideo.ItemsSource = result;
                    }
                }));
            }
            else {
                Application.Current.Dispatcher.Invoke(new Action(() => {
                    this.BT_UpWait.Content = null;
                    this.BT_UpWait.Tag = "Rein：暂时没有相关数据信息！";
                }));
            }
        }
        #endregion

        #region 跳转
        private void LB_AppEoticeVideo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            object selected = this.LB_AppEoticeVideo.SelectedItem;
            if (selected != null) {
                // Clearing the selection lets the same entry be clicked again; the
                // SelectionChanged this raises finds no selected item and stops at the null check.
                this.LB_AppEoticeVideo.SelectedIndex = -1;

                AppEoticeResult result = (AppEoticeResult)selected;
                ExtendedFun.OpenUri(result.EoticeUri);
            }
        }
        #endregion
    }
}
