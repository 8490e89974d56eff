/*
 * Hosts calculator tools as tabs in TB_Tools, driven by events from kwBasemo.App.AppCoreProject.
 * When a tool is chosen, the event's sender carries an EToolType. A tab whose Tag matches that
 * enum name is selected, or else a new tab is created and selected. Once any tab exists,
 * P_AvdPanel is removed from GD_ChartRoot. When the data changes, the event is passed on to an
 * open LotterySplit tab, if there is one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using kwBasety.Enums;
using kwControl;

namespace ixdaDex.ViewTools
{
	///<summary>
	/// 主面板
	/// </summary>
	public partial class MainPanel
	{
		#region 构造函数
		public MainPanel()
		{
			InitializeComponent();
			Loaded += MainPanel_Loaded;
			kwBasemo.App.AppCoreProject.UseToolChoiceItemChangedEvent
				+= AppCoreProject_UseToolChoiceItemChanged;
			kwBasemo.App.AppCoreProject.LotteryDatacChangedEvent += AppCoreProject_LotteryDatacChanged;
		}
		#endregion

		#region 加载事件
		void MainPanel_Loaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribing means the image is read only on the first Loaded, even if the panel is
			// loaded again.
			Loaded -= MainPanel_Loaded;

			MainHelper.FirstReadMainImg(this.BT_AdvImg, "人工推算公式");
		}
		#endregion

		#region 监听 开采号码 更改事件
		void AppCoreProject_UseToolChoiceItemChanged(object sender, EventArgs e)
		{
			// The raiser must pass the enum value itself as sender; any other type makes this cast
			// throw.
			EToolType toolType = (EToolType)sender;
			TabItem tabItem = null;
			// The loop has no break, so if several tabs share a tag, the last match is the one
			// selected.
			foreach (TabItem item in TB_Tools.Items)
			{
				if (item.Tag.ToString().Equals(toolType.ToString()))
				{
					tabItem = item;
				}
			}
			if (tabItem == null)
			{
				// Values other than these four cases add no tab.
				switch (toolType)
				{
					case EToolType.CalcWC:
						TB_Tools.Items.Add(new TabItem { Content = new LotteryCalc(), Tag = toolType.ToString(), IsSelected = true });
						break;
					case EToolType.CalcWCTG:
						TB_Tools.Items.Add(new TabItem { Content = new LotteryPushCalc(), Tag = toolType.ToString(), IsSelected = true });
						break;
					case EToolType.CalcProba:
						TB_Tools.Items.Add(new TabItem { Content = new LotteryProbaCalc(), Tag = toolType.ToString(), IsSelected = true });
						break;
					case EToolType.CalcSplit:
						TB_Tools.Items.Add(new TabItem { Content = new LotterySplit(), Tag = toolType.ToString(), IsSelected = true });
						break;
				}
				if (TB_Tools.Items.Count >= 1)
				{
					GD_ChartRoot.Children.Remove(P_AvdPanel);
				}
			}
			else
			{
				TB_Tools.SelectedItem = tabItem;
			}
			// Forces a full garbage collection after every tool choice.
			GC.Collect();
		}
		void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e)
		{
			TabItem tabItem = null;
			foreach (TabItem item in TB_Tools.Items)
			{
				// Only the first tab tagged CalcSplit is refreshed.
				if (item.Tag.ToString().Equals(EToolType.CalcSplit.ToString()))
				{
					tabItem = item;
					break;
				}
			}
			// If no split tab is open, the data change is ignored here.
			if (tabItem != null)
			{
				((LotterySplit)tabItem.Content).UpLotteryChangle();
			}
		}
		#endregion
	}
}
