/*
 * Lets the user set the length of a plan test's betting cycle and the amounts within it. When the
 * content renders, the window keeps cloned copies of the current cycle items, binds the grid to
 * the live cache, and preselects the current length. Each change of length calls BirthBettingCycle
 * on the live cache. Editing a number recomputes each row's money and running total. The button
 * either regenerates the cycle after a confirmation or builds _ReportBetItem and closes. Closing
 * without a report item puts the copies back, which throws away the edits.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using kwBasemo;
using kwBasety;
using kwBasety.Enums;
using kwBasety.PK10.Enums;
using kwBasety.SSC.Enums;
using kwCon;
using kwControl;
using kwControl.Controls;
using kwControl.HelpWindow;
using kwCplan;

namespace ixdaDex.ViewPlanTest
{
	/// <summary>
	/// PlanCycleOk.xaml 的交互逻辑
	/// </summary>
	public partial class PlanCycleOk : kwControl.HelpWindow.HelpWindow
	{
		/// <summary>
		/// This stays null unless the button builds it. Closing treats null as "discard edits", and
		/// the field is internal so the opener can read it after the window closes.
		/// </summary>
		internal CBettingItem _ReportBetItem;

		/// <summary>
		/// Filled in ContentRendered; Closing copies these items back into the cache.
		/// </summary>
		private System.Collections.Generic.List<CBettingContent> _oldCycleItem;

		private kwBasemo.PlanTestItem _planTestItem;

		private kwCplan.ICplan _cplan;

		public PlanCycleOk(kwBasemo.PlanTestItem planTestItem)
		{
			this.InitializeComponent();
			this._planTestItem = planTestItem;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PlanCycleOk_Closing);
			this.ContentRendered += new System.EventHandler(this.PlanCycleOk_ContentRendered);
		}

		private void PlanCycleOk_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this._ReportBetItem == null)
			{
				// The items are restored into the same collection instance, so the grid, which is
				// bound to it, shows the original rows again.
				this._planTestItem.PlanCycleCache.Clear();
				for (int i = 0; i < this._oldCycleItem.Count; i++)
				{
					this._planTestItem.PlanCycleCache.Add(this._oldCycleItem[i]);
				}
				this._oldCycleItem.Clear();
			}
		}

		private void PlanCycleOk_ContentRendered(object sender, System.EventArgs e)
		{
			this._cplan = new kwCplan.Cplan();
			// The items are cloned so that edits the grid makes to the live items do not reach the
			// copies.
			this._oldCycleItem = (from a in this._planTestItem.PlanCycleCache
			select (CBettingContent)a.Clone()).ToList<CBettingContent>();
			this.DG_CycleItemList.ItemsSource = this._planTestItem.PlanCycleCache;
			this.DG_CycleItemList.LoadingRow += delegate(object sd, DataGridRowEventArgs ea)
			{
				ea.Row.Header = ea.Row.GetIndex() + 1;
			};
			// The list has 50 entries; index i stands for a cycle length of i + 1.
			this.CB_PlanCycleList.ItemsSource = Enumerable.Range(0, 50).Select((int a) => string.Format("第{0}期", a + 1));
			// The handler is attached before SelectedIndex is set, so the first selection already
			// regenerates the cycle.
			this.CB_PlanCycleList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CB_PlanCycleList_SelectionChanged);
			int cycleIndex = this._planTestItem.PlanCycleCache.Count;
			// For example, 4 cached items give index 3, which means a length of 4. An empty cache
			// gives index 0, which means a length of 1.
			cycleIndex = ((cycleIndex >= 1) ? (cycleIndex - 1) : 0);
			this.CB_PlanCycleList.SelectedIndex = cycleIndex;
		}

		private void CB_PlanCycleList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// With no selection, SelectedIndex is -1, the length becomes 0, and nothing happens.
			int cycleLength = this.CB_PlanCycleList.SelectedIndex + 1;
			if (cycleLength >= 1)
			{
				this._cplan.BirthBettingCycle(kwBasemo.App.AppCoreProject.GameType, this._planTestItem, cycleLength);
			}
		}

		private void TextBoxNumber_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// Any bonus type other than the three listed leaves the unit at 0, so every amount
			// becomes 0.
			double unit = 0.0;
			EBonusType bonusType = this._planTestItem.BonusType;
			if (bonusType != EBonusType.元)
			{
				if (bonusType != EBonusType.角)
				{
					if (bonusType == EBonusType.分)
					{
						unit = 0.01;
					}
				}
				else
				{
					unit = 0.1;
				}
			}
			else
			{
				unit = 1.0;
			}
			double moneySum = 0.0;
			foreach (CBettingContent bettingContent in this._planTestItem.PlanCycleCache)
			{
				// For example, 10 data items, a unit of 0.1, 2 positions and a multiple of 3 give
				// 10 × 0.1 × 2 × 2 × 3 = 12.
				bettingContent.Money = this._planTestItem.ResourceDataCount * unit * 2.0 * this._planTestItem.TestPositionList.Count * bettingContent.PlanMultiple;
				moneySum += bettingContent.Money;
				// MoneySum is the running total in cache order, including the current row.
				bettingContent.MoneySum = moneySum;
			}
		}

		private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				// This looks for a lottery draw whose issue matches the first cycle item's
				// PlanIssue. An empty cache makes First() throw, which the catch below turns into
				// a tip.
				if (kwBasemo.App.AppCoreProject.LotteryData.LastOrDefault((kwBasety.Classs.CLottDataItem a) => a.LottIssue.Equals(this._planTestItem.PlanCycleCache.First<CBettingContent>().PlanIssue)) != null)
				{
					// Choosing Cancel leaves the cycle unchanged.
					if (kwControl.Messages.ShowBox(null, "启动倍投后投注将不能修改 您确定启动倍投么？", "倍投提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
					{
						int cycleLength = this.CB_PlanCycleList.SelectedIndex + 1;
						if (cycleLength >= 1)
						{
							this._cplan.BirthBettingCycle(kwBasemo.App.AppCoreProject.GameType, this._planTestItem, cycleLength);
						}
					}
				}
				else
				{
					// The id is a 32-character hex string without hyphens, and it names both the
					// cache file and the report item.
					string id = Guid.NewGuid().ToString("N");
					string cacheFilePath = ((ICacheInfo)new CacheInfo()).SavePlanTestCacheFile(this._planTestItem.ChoiceTestName, this._planTestItem.ResourceData, id);
					this._ReportBetItem = new CBettingItem();
					this._ReportBetItem.Id = id;
					this._ReportBetItem.WriteDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
					this._ReportBetItem.PlanTestType = this._planTestItem.ChoiceTestName;
					this._ReportBetItem.BettingPositions = (from a in this._planTestItem.TestPositionList.ToArray()
					select a as System.Enum).ToList<System.Enum>();
					this._ReportBetItem.BettingDataFilePath = cacheFilePath;
					this._ReportBetItem.BettingDataCount = this._planTestItem.ResourceDataCount;
					this._ReportBetItem.IsTestComplete = false;
					this._ReportBetItem.BonusType = this._planTestItem.BonusType;
					this._ReportBetItem.WinOrLossMoney = 0.0;
					this._ReportBetItem.BettingTestInfo = (from a in this._planTestItem.PlanCycleCache
					select (CBettingContent)a.Clone()).ToList<CBettingContent>();
					// Because _ReportBetItem is now set, Closing keeps the edited cache instead of
					// restoring it.
					base.Close();
				}
			}
			catch (System.Exception)
			{
				// Any exception ends in this tip, shown with this window as its owner, and the
				// window stays open.
				kwControl.Messages.ShowTip("未知错误！", this);
			}
		}
	}
}
