/*
 * Shows one plan item's formulas and forecast results, and lets the user search, page, copy and
 * save them. FormatBindingValue or FormatLoadSetting stores the plan item and calls Format, which
 * binds the controls, sets the code-count range and runs a formula search: on a background thread
 * when a default formula is added, otherwise inline. BackDataBinding then rebinds the formula grid
 * and sets the result count and the page range. Page changes turn 1000-result slices into text. A
 * DataChangle handler keeps the selected formula and the plan item's settings in step and searches
 * again. The other handlers act on _planItem, so one of the two entry methods must run before any
 * of them.
 */
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasemo;
using kwControl;
using kwControl.Controls;
using kwCore;
using kwCplan;
using kwCpapi;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.ViewPlan
{
    /// <summary>
    /// ItemTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class ItemTemplate : UserControl
    {
        #region 私有变量
        /// <summary>
        /// The plan item this control shows and edits; it is set by FormatBindingValue or
        /// FormatLoadSetting, and every handler reads it.
        /// </summary>
        private PlanItem _planItem;
        /// <summary>
        /// Cached scroll viewer from the DataGrid template; it is looked up on first use in
        /// SetScrollToEnd.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// True while _planItem_DataChangle copies values, so any DataChangle raised by those
        /// assignments is ignored instead of re-entering.
        /// </summary>
        private bool _bindDataEditState = false; 
        #endregion

        #region 控件相关
        public ItemTemplate()
        {
            InitializeComponent();
        }
        #endregion 
        #region 方法属性
        /// <summary>
        /// 格式化绑定值
        /// </summary>
        /// <param name="planItem"></param>
        internal void FormatBindingValue(PlanItem planItem)
        {
            // Called when a plan is newly bound: Format(true) appends a default formula and
            // searches on a background thread.
            _planItem = planItem;
            Format(true);
        }
        /// <summary>
        /// 格式化加载状态
        /// </summary>
        /// <param name="planItem"></param>
        internal void FormatLoadSetting(PlanItem planItem)
        {
            // Called when a stored plan is loaded: Format(false) keeps the existing formulas and
            // searches synchronously.
            _planItem = planItem;
            Format(false); 
        }
        
        /// <summary>
        /// 数据格式
        /// </summary>
        internal void Format(bool isFormatBind)
        {
            this.DataContext = _planItem;
            // The group-number panel binds to the application-wide plan project, not to the plan
            // item.
            this.P_PlanGroupNumb.DataContext = App.PlanProject; // 当前数量
            //
            this.DG_DisFormula.LoadingRow += (sd, ea) => { ea.Row.Header = ea.Row.GetIndex() + 1; };
            //
            this.CB_FormulaList.DeleteItem += new System.Windows.RoutedEventHandler(this.CB_FormulaList_DeleteItem);
            //
            SFormulaTypeDefaultSetUp setUp = new CoreMeth().GetPlanFormulaDefaultSetUp(_planItem.ChoiceItemName);
            // The code count may range from 1 to one less than the default setup's MaxCount.
            this.TD_CodeCount.MinValue = 1;
            this.TD_CodeCount.MaxValue = setUp.MaxCount - 1;
            // If MaxCount is 2, both bounds are 1, so there is nothing to choose and the spinner
            // is disabled.
            if (this.TD_CodeCount.MinValue == this.TD_CodeCount.MaxValue)
            {
                this.TD_CodeCount.IsEnabled = false;
            }
            //
            if (isFormatBind)
            {
                // A new binding gets a default formula that takes its code count and plan cycle
                // from the setup for the chosen item; FormulaIndex is then set to 0.
                CFormulaItem item = new CFormulaItem()
                {
                    FormulaName = @"@#40^14",
                    AnalyIssueCount = 20,
                    CodeCount = setUp.CodeCount,
                    PlanCycle = setUp.PlanCycle,
                };
                _planItem.FormulaItems.Add(item);
                _planItem.FormulaIndex = 0;
            }
            // The plan item takes its working settings from the selected formula, so the search
            // below uses that formula's values.
            CFormulaItem formulaItem = _planItem.FormulaItems[_planItem.FormulaIndex];
            _planItem.AnalyIssueCount = formulaItem.AnalyIssueCount;
            _planItem.CodeCount = formulaItem.CodeCount;
            _planItem.PlanCycle = formulaItem.PlanCycle;

            // The DataChangle handler is attached after the first search is started.
            StartLoadingFormula(isFormatBind);
            _planItem.DataChangle += new EventHandler(_planItem_DataChangle);
            
            // 游戏玩法队列
            string gameBetType = App.AppCoreProject.AppConfig.FirstOrDefault(a => a.Tag == "GameBetType")?.Value;
            // With no config entry tagged GameBetType the value is null and the plan view is hidden.
            _planItem.EnablePlanview = gameBetType == "Traditional" ? "Visible" : "Collapsed";
        }
      
        /// <summary>
        /// DataGrid的数据拖动到底部
        /// </summary>
        internal void SetScrollToEnd()
        {
            // The template part is looked up by name only while no viewer is cached; a failed
            // lookup is retried on the next call.
            if (_scrollViewer == null)
            {
                object templatePart = DG_DisFormula.Template.FindName("DG_DisFormula_ScrollViewer", DG_DisFormula);
                _scrollViewer = templatePart != null && templatePart is ScrollViewer ? (ScrollViewer)templatePart : null;
            }
            if (_scrollViewer != null)
            {
                _scrollViewer.ScrollToEnd();
            }
          
        }
      
        #endregion
        #region 加载数据到结果表
        /// <summary>
        /// 开始选择
        /// </summary>
        internal void StartLoadingFormula(bool isThreadLoad)
        {
            // True starts DefaultFormulaSearch on a background thread; false runs
            // IndexFormulaSearch on the calling thread and rebinds at once.
            if (isThreadLoad)
            {
                // The whole main window stops taking input until the background search finishes;
                // ThreadSearchDefaultFormula restores it on the dispatcher.
                App.Current.MainWindow.IsHitTestVisible = false;
                // The search tip stays visible until ThreadSearchDefaultFormula hides it on the
                // dispatcher.
                this.TB_SearchTip.Visibility = Visibility.Visible; // 显示提示工具
                Thread thread = new Thread(ThreadSearchDefaultFormula)
                {
                    IsBackground = true,
                };
                thread.Start();
            }
            else
            {
                new Cplan().IndexFormulaSearch(App.AppCoreProject.GameTypeGroup, _planItem);
                BackDataBinding();
            }
        }
        /// <summary>
        /// 异步线程搜索默认公式
        /// </summary>
        private void ThreadSearchDefaultFormula()
        {
            // Runs on the worker thread; only the plan item is touched here, and UI work is sent
            // to the dispatcher below.
            new Cplan().DefaultFormulaSearch(App.AppCoreProject.GameTypeGroup, _planItem);
            // Invoke blocks the worker until the rebinding, tip hiding and input re-enabling have
            // run on the UI thread.
            App.Current.Dispatcher.Invoke(new Action(() =>
            {
                BackDataBinding();
                this.TB_SearchTip.Visibility = Visibility.Collapsed; // 隐藏提示工具
                App.Current.MainWindow.IsHitTestVisible = true;
            }));
        }
        /// <summary>
        /// 背景绑定数据
        /// </summary>
        private void BackDataBinding()
        {
            // Clearing ItemsSource first makes the grid reload even when NowFormulaDispaly is the
            // same collection instance.
            this.DG_DisFormula.ItemsSource = null;
            this.DG_DisFormula.ItemsSource = _planItem.NowFormulaDispaly;
            SetScrollToEnd();
            // 
            int totalCount = _planItem.AutoGroupResult.ResultList.Count;
            this.TB_ForecastCount.Text = totalCount.ToString();

            // With no results the pager has page 0 as both minimum and selection; otherwise it
            // starts at page 1.
            this.DP_DataPager.MinDataPage = totalCount < 1 ? 0 : 1;
            // Pages hold 1000 results, rounded up: 2500 results give 2 full pages plus 1 partial,
            // so 3 pages; 0 results give 0 pages.
            int pageCount = totalCount / 1000;
            pageCount = totalCount % 1000 > 0 ? pageCount + 1 : pageCount;
            this.DP_DataPager.MaxDataPage = pageCount;
            this.DP_DataPager.SelectPage = totalCount < 1 ? 0 : 1;
            // Forces a garbage collection after the grid is rebound to the new results.
            GC.Collect();
        }

        /// <summary>
        /// 点击了数据控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataPager_DataPageChangle(object sender, RoutedEventArgs e)
        {
            // The pager passes the selected page number as the sender, boxed as an int.
            int selectPage = (int)sender;
            List<string[]> pageResults = new List<string[]>();
            // Page p covers indexes (p-1)*1000 up to p*1000-1, e.g. page 2 covers 1000 to 1999.
            // For page 0 the start is -1000, and the i >= 0 check skips the negative indexes.
            for (int i = selectPage * 1000 - 1000; i < _planItem.AutoGroupResult.ResultList.Count; i++)
            {
                if (pageResults.Count >= 1000)
                {
                    break;
                }
                if (i >= 0)
                {
                    pageResults.Add(_planItem.AutoGroupResult.ResultList[i]);
                }
            }
            // Results with at most one element each (single-code play) are joined on one line,
            // separated by four spaces.
            if (pageResults.Count >= 1 && pageResults.First().Count() <= 1) // 单码玩法
            {
                this.TB_ForecastSum.Text = string.Join("    ", pageResults.Select(a => string.Join("", a)));
            }
            else if (_planItem.AutoGroupResult.IsLott)
            {
                // For IsLott results, each result goes on its own line with its elements separated
                // by four spaces.
                this.TB_ForecastSum.Text = string.Join(Environment.NewLine, pageResults.Select(a => string.Join("    ", a)));
            }
            else
            {
                // Otherwise each result's elements are joined with no separator, and the results
                // are separated by four spaces on one line.
                this.TB_ForecastSum.Text = string.Join("    ", pageResults.Select(a => string.Join("", a)));
            }
            pageResults.Clear();
        }

        /// <summary>
        /// 计划操作另一种处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_PlanHandle(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies the plan's formatted send text, built by Cplan for the current game type
                // group from a list holding only this plan.
                Clipboard.SetDataObject(new Cplan().FormulaFormatSendText(App.AppCoreProject.GameTypeGroup, new List<PlanItem>() { _planItem }));
                Messages.ShowTip("复制成功", this.DG_DisFormula);
            }
            catch (Exception)
            {
                Messages.ShowTip("复制失败", this.DG_DisFormula);
            }
        }

        /// <summary>
        /// 搜索公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BT_Search_Click(object sender, RoutedEventArgs e)
        {
            // Count before the dialog; any formulas the dialog adds go at the end, so firstNewIndex is
            // the first new one and gets selected.
            int firstNewIndex = _planItem.FormulaItems.Count;
            // The dialog receives the plan item and the code-count upper bound, and may append
            // formulas to FormulaItems.
            Window searchFormula = new SearchFormula(_planItem, this.TD_CodeCount.MaxValue);
            searchFormula.Owner = App.Current.MainWindow;
            // The main window is dimmed while the modal dialog is open.
            searchFormula.Owner.Opacity = 0.7;
            searchFormula.ShowDialog();
            if (_planItem.FormulaItems.Count > firstNewIndex)
            {
                this.CB_FormulaList.SelectedIndex = firstNewIndex;
            }
        }

        /// <summary>
        /// 打开右击菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenu_DataGridContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // Copy Selected is enabled only when at least one cell is selected.
            this.MI_CopySelectValue.IsEnabled = this.DG_DisFormula.SelectedCells.Count >= 1;
        }
        /// <summary>
        /// 复制处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_Copy(object sender, RoutedEventArgs e)
        {
            try
            {
                // The "All" menu item selects every cell first and then uses the same copy path as
                // a selection.
                if (((MenuItem)sender).Tag.ToString() == "All")
                {
                    this.DG_DisFormula.SelectAllCells();
                }
                if (this.DG_DisFormula.SelectedCells.Count >= 1)
                {
                    ICpApi api = new CpApi();
                    TextBlock textBlock = null;
                    List<string> lines = new List<string>(); // 用于生成行
                    List<string> rowTexts = new List<string>(); // 行数据
                    object previousRow = null;
                    DataGridRow row = null;
                    foreach (DataGridCellInfo cellInfo in this.DG_DisFormula.SelectedCells)
                    {
                        // ContainerFromItem gives null for rows that have no generated container,
                        // and the cells of those rows are skipped.
                        row = this.DG_DisFormula.ItemContainerGenerator.ContainerFromItem(cellInfo.Item) as DataGridRow;
                        if (row != null)
                        {
                            // A new output line starts whenever the row differs from the previous
                            // cell's row. For example, cells A,B in one row and C,D in the next
                            // become "A<tab>B" and "C<tab>D" joined by a newline.
                            if (previousRow != row && rowTexts.Count >= 1)  // 不为上次数据
                            {
                                lines.Add(string.Join("	", rowTexts));
                                rowTexts.Clear();
                            }
                            // A text column's content is a TextBlock; for a template column the
                            // content is a ContentPresenter, and the first TextBlock inside it is
                            // used.
                            var cell = cellInfo.Column.GetCellContent(row);
                            if (cell != null && cell is TextBlock)
                            {
                                textBlock = cell as TextBlock;
                            }
                            else if (cell != null && cell is ContentPresenter)
                            {
                                ContentPresenter presenter = cell as ContentPresenter;
                                textBlock = api.GetVisualChild<TextBlock>(presenter);
                            }
                            else
                            {
                                // Cells with any other content add no text to the row.
                                textBlock = null;
                            }
                            if (textBlock != null)
                            {
                                rowTexts.Add(textBlock.Text);
                            }
                            previousRow = row;
                        }
                    }
                    // The last row's cells are flushed here, since no later row change triggers it
                    // inside the loop.
                    if (rowTexts.Count >= 1)
                    {
                        lines.Add(string.Join("	", rowTexts));
                        rowTexts.Clear();
                    }
                    Clipboard.SetDataObject(string.Join(Environment.NewLine, lines));
                    Messages.ShowTip("复制成功", this.DG_DisFormula);
                }
            }
            catch (Exception)
            {
                Messages.ShowTip("复制失败", this.DG_DisFormula);
            }
        }
        /// <summary>
        /// 删除选择的项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CB_FormulaList_DeleteItem(object sender, System.Windows.RoutedEventArgs e)
        {
            // At least one formula must remain, so deletion is refused when the list has one item
            // or fewer.
            if (this.CB_FormulaList.Items.Count <= 1)
            {
                Messages.ShowTip("该预测方案不支持删除。", this.DG_DisFormula);
                return;
            }
            try
            {
                int previousIndex = this.CB_FormulaList.SelectedIndex;
                // The delete event is raised from the ComboBoxItem, whose DataContext is the
                // formula to remove.
                _planItem.FormulaItems.Remove((CFormulaItem)((ComboBoxItem)sender).DataContext);
                // If removing the formula cleared the selection, the same index is chosen again
                // when it still exists, otherwise the last one. Example: with 3 formulas and index
                // 2 deleted, 2 remain, so index 1 is chosen.
                if (this.CB_FormulaList.SelectedIndex < 0)
                {
                    this.CB_FormulaList.SelectedIndex = _planItem.FormulaItems.Count - 1 >= previousIndex ? previousIndex : _planItem.FormulaItems.Count - 1;
                }
            }
            catch (Exception)
            {
                Messages.ShowTip("复制失败", this.DG_DisFormula);
            }
        }
        #endregion
        #region 控件事件处理
        /// <summary>
        /// 数据改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _planItem_DataChangle(object sender, EventArgs e)
        {
            // Skipped when no formula is selected (index below 0) or while this handler is already
            // copying values.
            if (_planItem.FormulaIndex >= 0 && !_bindDataEditState)
            {
                CFormulaItem formulaItem = _planItem.FormulaItems[_planItem.FormulaIndex];
                if (formulaItem != null)
                {
                    _bindDataEditState = true;
                    // The sender is a string naming the change. "IndexFormula" means a different
                    // formula was picked, so its settings are copied into the plan item; any other
                    // value means a plan setting was edited, so the setting is stored back into
                    // the formula.
                    if (((string)sender).Equals("IndexFormula"))
                    {
                        _planItem.AnalyIssueCount = formulaItem.AnalyIssueCount;
                        _planItem.CodeCount = formulaItem.CodeCount;
                        _planItem.PlanCycle = formulaItem.PlanCycle;
                    }
                    else
                    {
                        formulaItem.AnalyIssueCount = _planItem.AnalyIssueCount;
                        formulaItem.CodeCount = _planItem.CodeCount;
                        formulaItem.PlanCycle = _planItem.PlanCycle;
                    }
                    _bindDataEditState = false;
                    // After either direction of copying, the results are recomputed synchronously
                    // with the new settings.
                    StartLoadingFormula(false);
                }
            }
        }

        /// <summary>
        /// 复制数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_AllNumbers(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies every result in ResultList, formatted by LotteryToSpiltGroup.
                Clipboard.SetDataObject(PublicExtendedFun.LotteryToSpiltGroup(_planItem.AutoGroupResult.ResultList));
                Messages.ShowTip("复制成功", this.DG_DisFormula);
            }
            catch (Exception ex)
            {
                
                // Shows the exception message in a message box, then the failure tip.
                MessageBox.Show(ex.Message);
                Messages.ShowTip("复制失败", this.DG_DisFormula);
            }
        }
         
        /// <summary>
        /// 处理方案数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_NumberHandle(object sender, RoutedEventArgs e)
        {
            string tag = ((MenuItem)sender).Name;
            try
            {
                ICpApi api = new CpApi(); 
                List<string[]> baseNumbers;

                // The menu item's Tag chooses the action; tags other than "Traditional" and "Save"
                // do nothing.
                switch (((MenuItem)sender).Tag.ToString())
                {
                    case "Traditional": // 复制
                        // Builds a number list for the game type group and result code length. The
                        // list and ResultList then go to NarrowResourceHandle in DispelResource
                        // mode, and the returned list is what gets copied.
                        baseNumbers = PublicExtendedFun.GetBaseNumberString(App.AppCoreProject.GameTypeGroup, _planItem.AutoGroupResult.CodeLength);
                        List<string[]> numberSpaceList = api.GetLotteryNumberList(_planItem.AutoGroupResult.IsLott, _planItem.AutoGroupResult.isGroupNumb, baseNumbers);
                        numberSpaceList = new CoreMeth().NarrowResourceHandle(ENarrowResourHandleType.DispelResource, !_planItem.AutoGroupResult.isGroupNumb, numberSpaceList, _planItem.AutoGroupResult.ResultList);
                        Clipboard.SetDataObject(PublicExtendedFun.LotteryToSpiltGroup(numberSpaceList));
                        Messages.ShowTip("复制成功", this.DG_DisFormula);
                        break;
                    case "Save": // 保存
                        // Saves the same text that Button_Click_AllNumbers copies, through a file
                        // dialog filtered to .txt or all files.
                        string content = PublicExtendedFun.LotteryToSpiltGroup(_planItem.AutoGroupResult.ResultList);
                        api.SaveTextFile("TXT文本（*.txt）|*.txt|所有文件（*.*）|*.*", content);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                Messages.ShowTip("复制失败", App.Current.MainWindow);
            }
        }

        /// <summary>
        /// 显示北京计划右击菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = (ContextMenu)sender;
            // For game type groups other than these five, every menu entry is collapsed except the
            // MenuItem whose header is 复制反方案.
            if (!(App.AppCoreProject.GameTypeGroup == EGameTypeGroup.PK10FS || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.SSC
                 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.BJ28 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.XYFT
                 || App.AppCoreProject.GameTypeGroup == EGameTypeGroup.SYY))
            {
                foreach (var item in menu.Items)
                {
                    // Entries that are not MenuItems are collapsed as well, by casting them to
                    // Control.
                    if (!(item is MenuItem && ((MenuItem)item).Header.Equals("复制反方案")))
                    {
                        ((Control)item).Visibility = Visibility.Collapsed;
                    }
                }
            }
        } 
        #endregion
    }
}
