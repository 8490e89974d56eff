/*
 * Code-behind that shows the newest draw and a scrolling text advertisement. On first load it
 * subscribes to the draw-history change event and to two advertisement events. It also calls the
 * history handler once, so the newest draw appears without waiting for a change. Each
 * advertisement event rebuilds the text panel through RefreshAdver.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using kwBasety.Classs;
using System.Linq;
using elreTra;
using static kwBasemo.App;

namespace ixdaDex.View
{
    /// <summary>
    /// LottNumb.xaml 的交互逻辑
    /// </summary>
    public partial class LottNumb : UserControl
    {
        private TextAdver _TextAdverPanel
        {
            get;
            set;
        }
        public LottNumb()
        {
            InitializeComponent();
            this.Loaded += LottNumb_Loaded;
        }

        private void LottNumb_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= LottNumb_Loaded;
            AppCoreProject.LotteryDatacChangedEvent += AppCoreProject_LotteryDatacHhanged;
            AppCoreProject_LotteryDatacHhanged(null, new EventArgs());
            AppCoreProject.AllAdverWinCompleteEvent += AppCoreProject_AllAdverWinCompleteEvent;
            AppCoreProject.AppAdverTitleTipUpChangedEvent += AppCoreProject_AppAdverTitleTipUpChangedEvent;
        }

        private void AppCoreProject_AppAdverTitleTipUpChangedEvent(object sender, EventArgs e)
        {
            RefreshAdver();
        }

        private void AppCoreProject_LotteryDatacHhanged(object sender, EventArgs e)
        {
            if (AppCoreProject.LotteryData.Count >= 1)
            {
                // The last element is the newest draw because the history is stored sorted by
                // issue. An empty history leaves the previous binding in place.
                TB_NewstLottery.DataContext = AppCoreProject.LotteryData.Last();
            }
        }

        private void AppCoreProject_AllAdverWinCompleteEvent(object sender, EventArgs e)
        {
            RefreshAdver();
        }

        private void RefreshAdver()
        {
            try
            {
                // The old panel is closed and detached before a new one is built, so at most one
                // panel runs in P_TipTextRoot. After a detach, the area stays empty when
                // advertising is off or the text list is empty.
                if (_TextAdverPanel != null)
                {
                    _TextAdverPanel.Close();
                    P_TipTextRoot.Child = null;
                }
                if (AppCoreProject.AppAdverTitleTip != null && AppCoreProject.AppAdverTitleTip.UseState)
                {
                    var adverTextList = new Base().GetAdverTextList(HelpwinPathProject._AdvTipFilePath);
                    if (adverTextList.Count >= 1)
                    {
                        _TextAdverPanel = new TextAdver(P_TipTextRoot, adverTextList);
                        P_TipTextRoot.Child = _TextAdverPanel;
                        _TextAdverPanel.StartRun();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


    }
}
