using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using kwBasemo;
using elreTra;
using kwControl;
using kwControl.Controls;
using kwControl.HelpWindow;
using kwBasety.Classs;
using kwBasety.Structs;
using kwCon;
using kwCplan;
using kwBasemo.CommonLangProject;
using ixdaDex.EjectWin;
using ixdaDex.MenuWin;

namespace ixdaDex.ViewPlan
{
    public partial class LucklyFormula : HelpWindow
    {
        /// <summary>
        ///     公式名配置
        /// </summary>
        private PlanItem _planItemSetUp;

        /// <summary>
        ///     查询计算线程
        /// </summary>
        private Thread _searchThread;


        /// <summary>
        ///     是否还可添加公式
        /// </summary>
        private Boolean _canAddFormula = true;

        /// <summary>
        ///     广告窗口
        /// </summary>
        private DisAllPlan _openImgWindow;

        /// <summary>
        ///     搜索一个公式
        /// </summary>
        /// <param name="planItem">公式配置数据</param>
        /// <param name="maxCodeCount">最多号码个数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LucklyFormula(PlanItem planItem, int maxCodeCount)
        {
            InitializeComponent();
            ContentRendered += LucklyFormula_ContentRendered;
            DG_SearchResult.LoadingRow += DG_SearchResult_LoadingRow;
            Closing += LucklyFormula_Closing;
            MakePromisesPlan(planItem, 5);
            Title += planItem.TitleName;
            TB_TitleText.Text = planItem.TitleName;
            //图片
            StartDisImg();
        }

        //-----------事件
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LucklyFormula_ContentRendered(object sender, EventArgs e)
        {
            CloseGifTimer();
            // The search result object is shared app-wide. It is emptied and unbound here so rows
            // from a previous window never appear while the new search runs.
            App.PlanSearchProject.SearchResult.Clear();
            App.PlanSearchProject.SearchResultCount = 0;
            DG_SearchResult.ItemsSource = null;
            // Stops any earlier search through SearchState before starting a new one, so that only
            // one thread fills the shared App.PlanSearchProject results at a time.
            if (_searchThread != null)
                App.PlanSearchProject.SearchState = false;
            _searchThread = new Thread(StartSearch) {IsBackground = true};
            _searchThread.Start();
        }

        #region   --方法--

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakePromisesPlan(PlanItem planItem, int maxCodeCount)
        {
            // These values are copied into the shared search settings before the search starts, so
            // the search uses this plan's options.
            _planItemSetUp = planItem;
            App.PlanSearchProject.ChoiceItemName = _planItemSetUp.ChoiceItemName;
            App.PlanSearchProject.ChoiceItemGroupName = _planItemSetUp.ChoiceItemGroupName;
            App.PlanSearchProject.IsSure = _planItemSetUp.IsSure;
            App.PlanSearchProject.CodeCount = _planItemSetUp.CodeCount;
            App.PlanSearchProject.PlanCycle = _planItemSetUp.PlanCycle;
            // The window binds to the shared search object, not to the plan item.
            DataContext = App.PlanSearchProject;
        }

        /// <summary>
        ///     开始搜索
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartSearch()
        {
            ((ICplan)new Cplan()).FormulaSearch(App.AppCoreProject.GameTypeGroup, App.PlanSearchProject);
            // The search runs on the worker thread, but binding the grid and setting the name text
            // touch WPF controls. This part must therefore be marshalled to the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var nameDialog = new FormulaName(_planItemSetUp);
                DG_SearchResult.ItemsSource = App.PlanSearchProject.SearchResult;
                if (DG_SearchResult.Items.Count >= 1)
                    DG_SearchResult.SelectedIndex = 0;
                // Naming starts from the current formula count, so suffixes tend to follow the
                // formulas already in the plan.
                var start = _planItemSetUp.FormulaItems.Count;
                // Tries up to 10000 candidate names and stops at the first one that no existing
                // formula name matches. If every try collides, the last candidate is still shown.
                // Each pass after the first adds 1 to start, so with 4 formulas the suffixes are 4,
                // 5, 6, 7.
                for (var i = 0; i < 10000; i++)
                {
                    if (i >= 1) start += 1;
                    // The random part lies between 1000 and 9999, since the upper bound of
                    // Random.Next is exclusive. With 7 formulas and i = 2, a candidate looks like
                    // 快随客4821-9.
                    nameDialog._FormulaName = "快随客" + new Random().Next(1000, 9999) + "-" + start;
                    if (
                        _planItemSetUp.FormulaItems.FirstOrDefault(c => c.FormulaName == nameDialog._FormulaName) ==
                        null)
                        break;
                }
                TB_DispalyText.Text = String.Format(nameDialog._FormulaName);
            }));
            // Forces a collection once the search results have been bound.
            GC.Collect();
        }

        /// <summary>
        ///     自动加序号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DG_SearchResult_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based. For example, the first row shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        /// <summary>
        ///     窗口关闭的事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LucklyFormula_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A search still running is stopped, as the Stop button would, so it does not go on
            // filling the shared results once the window is gone. Closing then starts a 10 ms
            // timer. That timer restores the owner's opacity and then calls Close again.
            App.PlanSearchProject.SearchState = false;
            CloseWindowsTimer();
        }

        #endregion

        #region   --事件处理--

        /// <summary>
        ///     把选中加入到方案窗里
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BT_AddFormula_Click(object sender, RoutedEventArgs e)
        {
            if (!_canAddFormula)
            {
                Messages.ShowTip(30059.Lang(), this);
                return;
            }
            AddLuckyFormula(FormatDataGridChoiceData(false), TB_DispalyText.Text);
        }

        /// <summary>
        ///     添加一个公式
        /// </summary>
        /// <param name="items">要加入的公式项</param>
        /// <param name="name">公式名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddLuckyFormula(List<SSearchResultItem> items, String name)
        {
            // An empty selection does nothing and leaves the button usable.
            if (items.Count <= 0)
                return;
            // A plan already holding 100 formulas accepts none, and the window stays open.
            if (_planItemSetUp.FormulaItems.Count >= 100)
            {
                String msg = 30685.Lang();
                Messages.ShowBox(this, msg, 1002.Lang(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // An empty name skips adding but still disables the button and starts the close timer.
            if (!String.IsNullOrEmpty(name))
            {
                // One selected item keeps the bare name. Several items are named from the localized
                // pattern, with the name and their number from 1 as its arguments.
                var itemName = items.Count <= 1 ? name : String.Format(30692.Lang(), name, 1);
                for (var i = 0; i < items.Count; i++)
                {
                    _planItemSetUp.FormulaItems.Add(new CFormulaItem
                    {
                        Guid = items[i].Guid,
                        FormulaName = itemName,
                        StartIssue = items[i].StartIssue,
                        FormulaCode = items[i].FormulaCode,
                        AnalyIssueCount = App.PlanSearchProject.AnalyIssueCount,
                        CodeCount = App.PlanSearchProject.CodeCount,
                        PlanCycle = App.PlanSearchProject.PlanCycle
                    });
                    itemName = String.Format(30692.Lang(), name, i + 2);
                    // The limit of 100 is checked again after every insert. Adding many selected
                    // rows can therefore fill the plan only up to 100, and the remaining rows are
                    // dropped.
                    if (_planItemSetUp.FormulaItems.Count >= 100)
                        break;
                }
                Messages.ShowTip(30693.Lang(), this);
            }
            // From this point, further clicks only show a tip. A second click during the 1.6 s
            // before closing cannot add the same rows again.
            _canAddFormula = false;
            StartCloseTimer();
        }

        /// <summary>
        ///     格式化结果列表数据为集合
        /// </summary>
        /// <param name="isAll">是否导入全部数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<SSearchResultItem> FormatDataGridChoiceData(Boolean isAll)
        {
            var result = new List<SSearchResultItem>();
            if (isAll)
            {
                foreach (SSearchResultItem item in DG_SearchResult.Items)
                    result.Add(item);
            }
            else
            {
                foreach (SSearchResultItem item in DG_SearchResult.SelectedItems)
                    result.Add(item);
            }

            return result;
        }

        /// <summary>
        ///     图片广告初始字段
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartDisImg()
        {
            // An image is shown only when a key comes back. The value doubles as the click target,
            // and the hand cursor appears only when that value is non-empty.
            var imgByte = ((IBase)new Base()).GetImgByte(App.HelpwinPathProject._FormulaGifFilePath, 30702.Lang());
            if (imgByte.Key != null)
            {
                BT_AdvImg.SetSource(imgByte.Key);
                BT_AdvImg.Tag = imgByte.Value;
                BT_AdvImg.Cursor = !String.IsNullOrEmpty(imgByte.Value) ? Cursors.Hand : null;
            }
        }

        #endregion

        #region--GIF动画计时器--

        /// <summary>
        ///     开起计时器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseGifTimer()
        {
            // The advert GIF plays for 5 seconds after the content renders and is then stopped.
            var timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(5)};
            timer.Tick += GifTimer_Tick;
            timer.Start();
        }

        /// <summary>
        ///     计时器触发
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GifTimer_Tick(object sender, EventArgs e)
        {
            // Each timer unsubscribes its own handler and stops, so every one fires exactly once.
            var timer = sender as DispatcherTimer;
            timer.Stop();
            timer.Tick -= GifTimer_Tick;
            BT_AdvImg.CloseGIF();
        }

        #endregion

        #region--公式关闭计时器--

        /// <summary>
        ///     开起计时器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartCloseTimer()
        {
            // The 1.6 s delay leaves the success tip visible before the window closes and the
            // follow-up advert is shown.
            var timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(1.6)};
            timer.Tick += CloseTimer_Tick;
            timer.Start();
        }

        /// <summary>
        ///     开起计时器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseWindowsTimer()
        {
            var timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(10)};
            timer.Tick += CloseWindowsTimer_Tick;
            timer.Start();
        }

        /// <summary>
        ///     计时器触发
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseWindowsTimer_Tick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            timer.Stop();
            timer.Tick -= CloseWindowsTimer_Tick;
            Owner.Opacity = 1;
            Close();
        }

        /// <summary>
        ///     计时器触发
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            timer.Stop();
            timer.Tick -= CloseTimer_Tick;
            // The window closes first, and the follow-up advert is shown afterwards.
            Close();
            var advertWindow = new VotiveAvder();
            advertWindow.UnloadedCompleted += (a, s) => { };
            advertWindow.StartDisImg();
            advertWindow.Close_gif();
        }

        #endregion

        #region ==开启计时器==

        /// <summary>
        ///     开起计时器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartOpenTimer()
        {
            var timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(3)};
            timer.Tick += OpenTimer_Tick;
            timer.Start();
        }

        /// <summary>
        ///     计时器触发
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenTimer_Tick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            timer.Stop();
            timer.Tick -= OpenTimer_Tick;
            _openImgWindow.Close();
            Owner.Opacity = 0.7;
        }

        #endregion
    }
}
