/*
 * Shows a saved betting item: its fields, its per-cycle rows in a grid, and its source data read
 * back from a cache file. All binding waits until ContentRendered. For the execution-stage test
 * type of the two game kinds, the text box gets one line per position, labelled by the position's
 * description. For every other test type, all cached rows go to a shared grouping helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.ViewPlanTest
{
	/// <summary>
	/// BettingDetails.xaml 的交互逻辑
	/// </summary>
	public partial class BettingDetails : kwControl.HelpWindow.HelpWindow
	{
		/// <summary>
		/// Supplied by the caller and only read once the content has rendered.
		/// </summary>
		private kwBasemo.CBettingItem _bettingItem;

		public BettingDetails(kwBasemo.CBettingItem bettingItem)
		{
			this.InitializeComponent();
			this._bettingItem = bettingItem;
			this.ContentRendered += new System.EventHandler(this.BettingDetails_ContentRendered);
		}

		private void BettingDetails_ContentRendered(object sender, System.EventArgs e)
		{
			base.DataContext = this._bettingItem;
			this.DG_CycleItemList.ItemsSource = this._bettingItem.BettingTestInfo;
			this.DG_CycleItemList.LoadingRow += delegate(object sd, DataGridRowEventArgs ea)
			{
				// Row headers are 1-based: the row at index 0 shows 1.
				ea.Row.Header = ea.Row.GetIndex() + 1;
			};
			// Each list entry is one cached row split into strings, and the file path comes from
			// the betting item.
			List<string[]> cacheRows = ((kwCon.ICacheInfo)new kwCon.CacheInfo()).ReadPlanTestCacheFile(this._bettingItem.BettingDataFilePath);
			// With no cached rows the text box keeps whatever it had.
			if (cacheRows.Count > 0)
			{
				if (this._bettingItem.PlanTestType.Equals(kwBasety.SSC.Enums.EChoicePlanTestItem.执行阶段))
				{
					// At least 5 rows are needed; with fewer, nothing is written and the text box
					// stays unchanged.
					if (cacheRows.Count >= 5)
					{
						// Only enum members whose names contain "P_" count as positions, taken in
						// declaration order; cacheRows[i] is the row for the i-th such position.
						List<System.Enum> positions = Enum.GetNames(typeof(kwBasety.SSC.Enums.EPlanTestPosition)).Where((string a) => a.Contains("P_")).Select((string a) => (Enum)Enum.Parse(typeof(kwBasety.SSC.Enums.EPlanTestPosition), a)).ToList<Enum>();
						string text = string.Empty;
						for (int i = 0; i < positions.Count; i++)
						{
							text += string.Format("{0}：{1}{2}", PublicExtendedFun.ToDescription(positions[i]), string.Join("", cacheRows[i]), Environment.NewLine);
						}
						this.TB_ResourceData.Text = text;
						return;
					}
				}
				else if (this._bettingItem.PlanTestType.Equals(kwBasety.PK10.Enums.EChoicePlanTestItem.执行阶段))
				{
					// The PK10 branch needs at least 10 rows before it writes anything.
					if (cacheRows.Count >= 10)
					{
						List<System.Enum> positions = Enum.GetNames(typeof(kwBasety.PK10.Enums.EPlanTestPosition)).Where((string a) => a.Contains("P_")).Select((string a) => (Enum)Enum.Parse(typeof(kwBasety.PK10.Enums.EPlanTestPosition), a)).ToList<Enum>();
						string text = string.Empty;
						for (int j = 0; j < positions.Count; j++)
						{
							// Values are joined with a space here, so {"01","02"} appears as "01
							// 02", unlike the SSC branch which uses no separator.
							text += string.Format("{0}：{1}{2}", PublicExtendedFun.ToDescription(positions[j]), string.Join(" ", cacheRows[j]), Environment.NewLine);
						}
						this.TB_ResourceData.Text = text;
						return;
					}
				}
				else
				{
					// Only this branch runs for plan types that are not an execution stage.
					this.TB_ResourceData.Text = PublicExtendedFun.LotteryToSpiltGroup(cacheRows);
				}
			}
		}
	}
}
