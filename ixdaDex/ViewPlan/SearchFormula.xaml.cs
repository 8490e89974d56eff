/*
 * Searches number formulas for one plan item and adds chosen results to that item as sub-formulas.
 * The constructor copies the item's choice settings into the shared App.PlanSearchProject. That
 * object is also the data context, and it is passed to Cplan.FormulaSearch and read afterwards for
 * the results. Start runs the search on a background thread and rebinds the grid on the UI thread
 * once it returns; Stop and window closing clear SearchState. Selected or all result rows can then
 * be added to the plan item's FormulaItems, named through a FormulaName dialog and capped at 100,
 * or copied to the clipboard as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.SSC.Enums;
using kwBasety.Structs;
using kwControl;
using kwControl.HelpWindow;
using kwCore;
using kwCosee;
using kwCplan;
using kwCpapi;

namespace ixdaDex.ViewPlan
{
    public partial class SearchFormula
    {
        /// <summary>
        /// Plan item whose FormulaItems receive the added sub-formulas; it is set to null when the
        /// window closes.
        /// </summary>
        private PlanItem _planItemSetUp;

        /// <summary>
        /// 规划搜索线程
        /// </summary>
        private Thread _searchThread;

        #region  构造函数
        /// <summary>
        /// 按号码方案搜索
        /// </summary>
        /// <param name="planItem">方案项目的数据结构</param>
        /// <param name="maxCodeCount">最大预测个数</param>
        public SearchFormula(PlanItem planItem, int maxCodeCount)
        {
            InitializeComponent();
            _planItemSetUp = planItem;

            Title += planItem.TitleName;

            Closing       += SearchFormula_Closing;
            DG_SearchResult.LoadingRow += DG_SearchResult_LoadingRow;
            // The code count spinner is capped at maxCodeCount and disabled when that cap equals
            // its minimum, since only one value is then possible.
            TD_CodeCount.MaxValue       = maxCodeCount;
            if (TD_CodeCount.MinValue==TD_CodeCount.MaxValue) { TD_CodeCount.IsEnabled = false; }

            // Only these five settings are copied into the shared project; its other values, such
            // as AnalyIssueCount, keep whatever they already held.
            App.PlanSearchProject.ChoiceItemName = _planItemSetUp.ChoiceItemName;
            App.PlanSearchProject.ChoiceItemGroupName = _planItemSetUp.ChoiceItemGroupName;
            App.PlanSearchProject.IsSure = _planItemSetUp.IsSure;
            App.PlanSearchProject.CodeCount = _planItemSetUp.CodeCount;
            App.PlanSearchProject.PlanCycle = _planItemSetUp.PlanCycle;

            DataContext = App.PlanSearchProject;
        }
        #endregion

        #region 事件和方法

        /// <summary>
        /// 关闭窗体事件
        /// </summary>
        private void SearchFormula_Closing(object sender, CancelEventArgs e)
        {
            // Clears the same flag the stop button clears, then drops the data context and the
            // plan item and returns the owner to full opacity.
            App.PlanSearchProject.SearchState = false;

            DataContext   = null;
            _planItemSetUp = null;

            Owner.Opacity = 1;
        }

        /// <summary>
        /// DataGrid行显示的编号
        /// </summary>
        private void DG_SearchResult_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        /// <summary>
        /// 操作条件为“启动搜索”时的相关操作
        /// </summary>
        private void BT_StartSearch_Click(object sender, RoutedEventArgs e)
        {
            // Results are reset before starting, and the grid is unbound so it does not display
            // the collection while the worker thread refills it.
            App.PlanSearchProject.SearchResult.Clear();
            App.PlanSearchProject.SearchResultCount = 0;

            BT_StartSearch.IsEnabled = false;
            BT_StopSearch.IsEnabled  = true;
            P_SearchTip.Visibility = Visibility.Visible;

            DG_SearchResult.ItemsSource = null;
            TB_ForecastSum.Text         = null;

            // A search still running is stopped through SearchState before a new one starts, so
            // only one worker writes the shared results at a time.
            if (_searchThread != null) { App.PlanSearchProject.SearchState = false; }

            _searchThread = new Thread(StartSearch) { IsBackground = true };
            _searchThread.Start();
        }

        /// <summary>
        /// 开启规划搜索线程事件
        /// </summary>
        private void StartSearch()
        {
            ICplan cp = new Cplan();
            // FormulaSearch runs synchronously on this worker thread; the UI is touched only after
            // it returns.
            cp.FormulaSearch(App.AppCoreProject.GameTypeGroup, App.PlanSearchProject);

            // Invoke marshals back to the UI thread, which re-enables Start, binds the filled
            // results and selects the first row when there is one.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                BT_StartSearch.IsEnabled = true;
                BT_StopSearch.IsEnabled  = false;
                P_SearchTip.Visibility = Visibility.Collapsed;

                DG_SearchResult.ItemsSource = App.PlanSearchProject.SearchResult;
                TB_ForecastSum.Text         = App.PlanSearchProject.ForecastSum;

                if (DG_SearchResult.Items.Count >= 1) { DG_SearchResult.SelectedIndex = 0; }
                GC.Collect();
            }));
        }

        /// <summary>
        /// 操作条件为“停止搜索”事件
        /// </summary>
        private void BT_StopSearch_Click(object sender, RoutedEventArgs e)
        {
            App.PlanSearchProject.SearchState = false;
        }

        /// <summary>
        /// 监察是否可以增加项子方案事件
        /// </summary>
        private void BT_AddFormula_Click(object sender, RoutedEventArgs e)
        {
            AddFormula(FormatDataGridChoiceData(false));
        }

        /// <summary>
        /// 增加子方案项的事件
        /// </summary>
        private void MenuItem_Click_AddFormula(object sender, RoutedEventArgs e)
        {
            var tag = ((MenuItem)sender).Tag.ToString();
            switch (tag)
            {
                case Command.MENU_SELECT:
                    AddFormula(FormatDataGridChoiceData(false));
                    break;
                case Command.MENU_ALL:
                    AddFormula(FormatDataGridChoiceData(true));
                    break;
            }
        }

        /// <summary>
        /// 关闭窗体后对数据的重新整理
        /// </summary>
        /// <param name="items">数据的集合</param>
        private void AddFormula(List<SSearchResultItem> items)
        {
            // Nothing is added for an empty selection, and a plan item that already has 100
            // sub-formulas refuses more with a message.
            if (items.Count <= 0) { return; }
            if (_planItemSetUp.FormulaItems.Count >= 100)
            {
                var msg = "增加子方案失败！\r\n现子条方案设定项已达“最大限值（100个）”";
                Messages.ShowBox(this, msg, SysVars.MSG_TITLE_DEF, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            var nameDialog = new FormulaName(_planItemSetUp) { Owner = this };
            nameDialog.ShowDialog();
            // An empty name from the dialog adds nothing.
            if (!string.IsNullOrEmpty(nameDialog._FormulaName))
            {
                // One item takes the entered name as is, while several are numbered from 1. The
                // name A with three items gives A1 from this line and A2, A3 from the update after
                // each Add.
                var formulaName = items.Count <= 1 ? nameDialog._FormulaName : $"{nameDialog._FormulaName}{1}";
                for (var i = 0; i < items.Count; i++)
                {
                    // Each sub-formula copies the row's Guid, start issue and code, plus the
                    // current search settings for analysed issue count, code count and cycle.
                    _planItemSetUp.FormulaItems.Add(new CFormulaItem
                    {
                        Guid           = items[i].Guid,
                        FormulaName    = formulaName,
                        StartIssue     = items[i].StartIssue,
                        FormulaCode    = items[i].FormulaCode,
                        AnalyIssueCount = App.PlanSearchProject.AnalyIssueCount,
                        CodeCount = App.PlanSearchProject.CodeCount,
                        PlanCycle = App.PlanSearchProject.PlanCycle
                    });
                    formulaName = $"{nameDialog._FormulaName}{i + 2}";
                    // The cap is checked after each Add, so with 98 existing items and five
                    // selected only two are added; the success tip still appears.
                    if (_planItemSetUp.FormulaItems.Count >= 100) { break; }
                }
                Messages.ShowTip(KeyNames.KEY_MSG_FORMULAADD, this);
            }
        }

        /// <summary>
        /// 复制预测号码的事件
        /// </summary>
        private void MenuItem_Click_Copy(object sender, RoutedEventArgs e)
        {
            try
            {
                var tag = ((MenuItem)sender).Tag.ToString();
                List<SSearchResultItem> items = new List<SSearchResultItem>();
                // An unrecognised tag leaves the list empty, so nothing is copied.
                switch (tag)
                {
                    case Command.COPY_SELECT:
                        items = FormatDataGridChoiceData(false);
                        break;
                    case Command.COPY_ALL:
                        items = FormatDataGridChoiceData(true);
                        break;
                }

                // K3 plans get a space between forecast numbers and other groups none, so values
                // 1, 2, 3 become '1 2 3' or '123'; each result goes on its own line.
                var separator = _planItemSetUp.ChoiceItemGroupName.Equals(EChoiceItemList_Group.K3 )?" " : "";
                if (items.Count >= 1)
                {
                    var text = new StringBuilder();
                    for (var i = 0; i < items.Count; i++)
                    {
                        text.Append(string.Join(separator, items[i].ForecastValue) + Environment.NewLine);
                    }
                    System.Windows.Clipboard.SetDataObject(text.ToString());
                    Messages.ShowTip("复制成功！", DG_SearchResult);
                }
            }
            catch (Exception)
            {
                // Any failure while building or placing the text shows an error tip instead of
                // propagating.
                Messages.ShowTip("复制出现异常！", DG_SearchResult);
            }
        }

        /// <summary>
        /// 对数据集合的数据整理
        /// </summary>
        /// <param name="isAll">选择范围索引器</param>
        private List<SSearchResultItem> FormatDataGridChoiceData(bool isAll)
        {
            // Returns a new list, empty when the grid has no rows or no selection; isAll chooses
            // every row over only the selected ones.
            var items = new List<SSearchResultItem>();
            if (isAll)
            {
                foreach (SSearchResultItem item in DG_SearchResult.Items) { items.Add(item); }
            }
            else
            {
                foreach (SSearchResultItem item in DG_SearchResult.SelectedItems) { items.Add(item); }
            }

            return items;
        }

        /// <summary>
        /// 	双击选中的行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">值参变量</param>
        private void DG_SearchResult_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the element under the pointer to its DataGridRow; a double-click
            // outside any row is marked handled and ignored.
            var dataGridRow = ((ICpApi)new CpApi()).FindVisualParent<DataGridRow>(Mouse.DirectlyOver as UIElement);
            if (dataGridRow == null)
            {
                e.Handled = true;
                return;
            }
            // The selection is added only for a real double-click on a selected row.
            if (dataGridRow.IsSelected && e.ClickCount == 2)
            {
                AddFormula(FormatDataGridChoiceData(false));
            }
        }

        /// <summary>
        /// 弹出菜单的关联事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">值参变量</param>
        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // An empty grid suppresses the menu, but the item states below are still updated.
            if (DG_SearchResult.Items.Count <= 0) { e.Handled = true; }

            // Selection-based items are disabled when the pointer is off any row and enabled on a
            // selected row; over an unselected row they keep their previous state.
            var dataGridRow = ((ICpApi)new CpApi()).FindVisualParent<DataGridRow>(Mouse.DirectlyOver as UIElement);
            if (dataGridRow == null)
            {
                MI_AddSelectFormula.IsEnabled = false;
                MI_CopySelectValue.IsEnabled  = false;
                return;
            }
            if (dataGridRow.IsSelected)
            {
                MI_AddSelectFormula.IsEnabled = true;
                MI_CopySelectValue.IsEnabled  = true;
            }
        }
        #endregion
    }
}
