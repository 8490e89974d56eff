/*
 * Runs one plan test and shows it. FormatBindingValue binds the given PlanTestItem and picks the
 * resource input: a location panel for six choice values, or the free-text box for the rest. Input
 * handlers write ResourceData and ResourceDataCount onto the shared _planTestItem. Button_Click
 * checks the positions and the count, opens the PlanCycleOk dialog and appends the bet it returns
 * to BettingTestList. Every change to that list reruns StartPlanTest, which recomputes the results
 * and the preview text that can be sent. FormatBindingValue must run first, because it creates
 * _cplan and sets _planTestItem, which the other handlers use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using kwBasemo;
using kwBasety;
using kwBasety.Enums;
using kwBasety.PK10.Enums;
using kwBasety.SSC.Enums;
using kwBasety.C11X5.Enums;
using kwBasety.Classs;

using kwCon;
using kwCore;
using kwCplan;
using kwCpapi;
using kwControl;

using ixdaDex.ViewModel;

using SscChoiceItem = kwBasety.SSC.Enums.EChoicePlanTestItem;
using Pk10ChoiceItem = kwBasety.PK10.Enums.EChoicePlanTestItem;
using C11x5ChoiceItem = kwBasety.C11X5.Enums.EChoicePlanTestItem;

namespace ixdaDex.ViewPlanTest
{
	public partial class TestTemplate : UserControl
	{
        /// <summary>
        /// The single item that every handler reads and writes; it is set by FormatBindingValue and
        /// is also the DataContext.
        /// </summary>
        public PlanTestItem _planTestItem;
		/// <summary>
		/// Kept as a field so that its _ReportBetItem can be read after ShowDialog returns.
		/// </summary>
		private PlanCycleOk _planCycleOkWin;
		private ICplan _cplan;

		/// <summary>
		/// Scroll viewer taken from the DataGrid template; it stays null when no part named
		/// DG_ScrollViewer is found, so every use checks for null.
		/// </summary>
		private ScrollViewer _scrollViewer;

		public TestTemplate()
		{
			InitializeComponent();
		}

		#region [ 绑定初始数据 ]
		internal void FormatBindingValue(PlanTestItem planTestItem)
		{
			_cplan = new Cplan();

			ISetingInfo setingInfo = new SetingInfo();
			// The setting service acts on the item before it is bound and before its lists are
			// read below.
			setingInfo.GetPlanTestBet(planTestItem);

			_planTestItem = planTestItem;
			DataContext = _planTestItem;

			DG_BettingTestResult.ItemsSource = _planTestItem.BettingTestList;

			DG_BettingTestResult.LoadingRow += delegate(object sd, DataGridRowEventArgs ea)
			 {
				 // Row headers show a 1-based index, so the row at index 0 gets header 1.
				 ea.Row.Header = ea.Row.GetIndex() + 1;
			 };

			object scrollViewerObj = DG_BettingTestResult.Template.FindName("DG_ScrollViewer", DG_BettingTestResult);
			if (scrollViewerObj != null && scrollViewerObj is ScrollViewer)
			{
				_scrollViewer = (ScrollViewer)scrollViewerObj;
			}

			ListBoxBindingInfo itemsInfo = new CoreMeth().GetPlanTestChoicePosition(App.AppCoreProject.GameTypeGroup, planTestItem.ChoiceTestName);
			LB_TestPositionList.SelectionMode = (SelectionMode)itemsInfo.SelectionMode;
			// Saved positions are applied only when some exist; otherwise the items keep the
			// IsCheck values from GetPlanTestChoicePosition.
			if (_planTestItem.TestPositionList.Count >= 1)
			{
				itemsInfo.ItemsSource.ForEach(a =>
				{
					a.IsCheck = _planTestItem.TestPositionList.Contains(a.Name);
				});
			}
			LB_TestPositionList.ItemsSource = itemsInfo.ItemsSource;

			// Any change to the list reruns the whole test, so adding, deleting a row and clearing
			// all recompute the results and the preview.
			_planTestItem.BettingTestList.CollectionChanged += delegate(object a, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) { StartPlanTest(); };

			Enum choice = _planTestItem.ChoiceTestName;

			#region [ 资源数据模板 ]
			// The six location choices get a panel; the bool passed is true for One, PK10One and
			// C11X5One and false for the other choice in each pair. All other choices take their
			// input from TB_ResourceData instead.
			if (choice.Equals(SscChoiceItem.One) || choice.Equals(SscChoiceItem.Two))
			{
				LocationTemplate.SSC locationPanel = new LocationTemplate.SSC(choice.Equals(SscChoiceItem.One));
				locationPanel.SelectionItemChanged += LocationPanel_SelectionItemChanged;
				P_ResourcePanel.Child = null;
				P_ResourcePanel.Child = locationPanel;
				P_DeleteAndCopyButton.Visibility = System.Windows.Visibility.Collapsed;
			}
			else if (choice.Equals(Pk10ChoiceItem.PK10One) || choice.Equals(Pk10ChoiceItem.PK10Six))
			{
				LocationTemplate.PK10 locationPanel = new LocationTemplate.PK10(choice.Equals(Pk10ChoiceItem.PK10One));
				locationPanel.SelectionItemChanged += LocationPanel_SelectionItemChanged;
				P_ResourcePanel.Child = null;
				P_ResourcePanel.Child = locationPanel;
                P_DeleteAndCopyButton.Visibility = System.Windows.Visibility.Collapsed;
			}
			else if (choice.Equals(C11x5ChoiceItem.C11X5One) || choice.Equals(C11x5ChoiceItem.C11X5Two))
			{
				LocationTemplate.C11X5 locationPanel = new LocationTemplate.C11X5(choice.Equals(C11x5ChoiceItem.C11X5One));
				locationPanel.SelectionItemChanged += LocationPanel_SelectionItemChanged;
				P_ResourcePanel.Child = null;
				P_ResourcePanel.Child = locationPanel;
                P_DeleteAndCopyButton.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				TB_ResourceData.TextChanged += TB_ResourceData_TextChanged;
			}
			#endregion

			// The test runs at load only when bets already exist; with an empty list the preview
			// stays empty until the first bet is added.
			if (_planTestItem.BettingTestList.Count >= 1)  StartPlanTest();
			GC.Collect();
		}
		#endregion
		#region [ 开始计划测试 ]
		internal void StartPlanTest()
		{
            // The results are computed into _planTestItem first, so that RefreshPlanSend formats
            // the updated item.
            _cplan.TestingPlanBonus(App.AppCoreProject.GameTypeGroup, _planTestItem);
			if (_scrollViewer != null) _scrollViewer.ScrollToEnd();

			RefreshPlanSend();
			GC.Collect();
		}
		#endregion
		#region [ 号码改变时【检测是否为单号或组号】 ]
		void TB_ResourceData_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The number of analysed positions for the choice selects which base number strings
			// the input is checked against.
			int analyCount = _planTestItem.ChoiceTestName.ToAnalyPosition().Count;
            var baseNumberStrings = App.AppCoreProject.GameTypeGroup.GetBaseNumberString(analyCount);
			// When no base numbers are returned, the text change leaves ResourceData and
			// ResourceDataCount unchanged.
			if (baseNumberStrings.Count >= 1)
			{
                // The filter flag is true for every game group except SSC, PL3 and FC3D.
                bool filter = App.AppCoreProject.GameTypeGroup != EGameTypeGroup.SSC && App.AppCoreProject.GameTypeGroup != EGameTypeGroup.PL3 && App.AppCoreProject.GameTypeGroup != EGameTypeGroup.FC3D;
                ICpApi cpApi = new CpApi();
                var resourceData = cpApi.LotteryFormat(TB_ResourceData.Text, filter, baseNumberStrings);
				if (_planTestItem.ChoiceTestName.ToIsGroupNumberType())
				{
					resourceData = cpApi.SingleToGroup(resourceData);
					// After the conversion to groups, any entry with only one distinct element is
					// dropped; an entry of three equal elements has Distinct().Count() == 1 and is
					// removed.
					resourceData.RemoveAll(a => a.Distinct().Count() == 1);
				}

				_planTestItem.ResourceData = resourceData;
				_planTestItem.ResourceDataCount = _planTestItem.ResourceData.Count;
			}
		}
		#endregion
		#region [ 定位器触发的选择器 ]
		void LocationPanel_SelectionItemChanged(object sender, RoutedEventArgs e)
		{
			// The sender is the panel's selection itself, with one string array per location.
			var selections = (List<string[]>)sender;
			// The count covers only the real selections; arrays of 2, 0 and 3 items give 5.
			_planTestItem.ResourceDataCount = selections.Select(a => a.Count()).Sum();
			// An empty location becomes a single EPublic.Line entry, so every location keeps a
			// slot in ResourceData without changing the count worked out above.
			_planTestItem.ResourceData = selections.Select(a => a.Length >= 1 ? a : new[] { EPublic.Line }).ToList();
		}
		#endregion
		#region [ 添加到条目 ]
		void Button_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The checked list items replace the stored positions each time before they are
				// checked.
				_planTestItem.TestPositionList =
				((List<ListBoxItemsSource>)LB_TestPositionList.ItemsSource).Where(a => a.IsCheck).Select(a => a.Name).ToList();

				if (_planTestItem.TestPositionList.Count <= 0)
				{
					Messages.ShowTip("请选择需要投注位置", P_ResourcePanel);
					return;
				}

				if (_planTestItem.ResourceDataCount <= 0)
				{
					Messages.ShowTip("没有测试的资源数据信息", P_ResourcePanel);
					return;
				}

				_planCycleOkWin = new PlanCycleOk(_planTestItem);
				_planCycleOkWin.Owner = Application.Current.MainWindow;
				_planCycleOkWin.ShowDialog();

				// When the dialog leaves _ReportBetItem null, nothing is added and the input is
				// kept.
				if (_planCycleOkWin._ReportBetItem != null)
				{
					Enum choice = _planTestItem.ChoiceTestName;
					// Each cast relies on FormatBindingValue having placed the panel type that
					// matches this choice. The first choice of each pair clears with
					// EmptyLocationValue and the second with EmptyNoLocationValue.
					if (choice.Equals(SscChoiceItem.One))
					{
						((LocationTemplate.SSC)P_ResourcePanel.Child).EmptyLocationValue();
					}
					else if (choice.Equals(SscChoiceItem.Two))
					{
						((LocationTemplate.SSC)P_ResourcePanel.Child).EmptyNoLocationValue();
					}
					else if (choice.Equals(Pk10ChoiceItem.PK10One))
					{
						((LocationTemplate.PK10)P_ResourcePanel.Child).EmptyLocationValue();
					}
					else if (choice.Equals(Pk10ChoiceItem.PK10Six))
					{
						((LocationTemplate.PK10)P_ResourcePanel.Child).EmptyNoLocationValue();
					}
					else if (choice.Equals(C11x5ChoiceItem.C11X5One))
					{
						((LocationTemplate.C11X5)P_ResourcePanel.Child).EmptyLocationValue();
					}
					else if (choice.Equals(C11x5ChoiceItem.C11X5Two))
					{
						((LocationTemplate.C11X5)P_ResourcePanel.Child).EmptyNoLocationValue();
					}
					else
					{
						TB_ResourceData.Text = null;
					}

					// This Add raises CollectionChanged, which reruns StartPlanTest.
					_planTestItem.BettingTestList.Add(_planCycleOkWin._ReportBetItem);
					if (_scrollViewer != null) _scrollViewer.ScrollToEnd();
					GC.Collect();
				}
			}
			catch (Exception) { Messages.ShowTip("当前操作不正确", this); }
		}
		#endregion
		#region [ 计划预览 ]
		internal void RefreshPlanSend()
		{
            // The preview is formatted from a list holding only this control's item.
            TB_DispalyText.Text = _cplan.TestingFormatSendText(App.AppCoreProject.GameTypeGroup, new List<PlanTestItem>() { _planTestItem });
			TB_DispalyText.ScrollToEnd();
		}
		#endregion

		#region [ 手动计划测试 ]
		#region [ 点击查看测试细节 ]
		void DG_BettingTestResult_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
            ICpApi cpApi = new CpApi();
            // The row is found by walking up from the element under the mouse, not from the
            // sender, so a double-click outside a row is marked handled and does nothing.
            var row = cpApi.FindVisualParent<DataGridRow>(System.Windows.Input.Mouse.DirectlyOver as UIElement);
			if (row == null)
			{
				e.Handled = true;
			}
			else
			{
				// Details open only when the row under the pointer is already selected.
				if (row.IsSelected && e.ClickCount == 2)
				{
					// Each row item of the grid is expected to be a CBettingItem.
					CBettingItem bettingItem = (CBettingItem)row.Item;
					var detailsWindow = new BettingDetails(bettingItem);
					detailsWindow.Owner = Application.Current.MainWindow;
					detailsWindow.ShowDialog();
				};
			}
		}
		#endregion
		#region [ 资源编辑(清空) ]
		void Button_Click_Text(object sender, RoutedEventArgs e)
		{
            try
            {
                // The button's Tag selects the action; a Tag matching no case does nothing.
                switch (((Button)sender).Tag.ToString())
                {
                    case "Empty": TB_ResourceData.Text = null; break;
                    case "Paste": TB_ResourceData.Text = Clipboard.GetText(); break;
                    case "Copy": Clipboard.SetDataObject(TB_ResourceData.Text); Messages.ShowTip("已复制当前资源", this); break;
                    case "EmptyTest":
                        string emptyMsg = string.Format("清空计划测试结果将导致丢失以测试的所有数据，是否继续操作 ？");
                        if (Messages.ShowBox(null, emptyMsg, "清空计划测试结果", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            // Clearing reruns the test through CollectionChanged; the empty list
                            // is then saved and the cached test for this choice is deleted.
                            _planTestItem.BettingTestList.Clear();
                            ISetingInfo setingInfo = new SetingInfo();
                            setingInfo.SetPlanTestBet(_planTestItem);
                            ICacheInfo cacheInfo = new CacheInfo();
                            cacheInfo.DeletePlanTestCache(_planTestItem.ChoiceTestName);
                        }
                        break;
                }
            }
            catch (Exception) { Messages.ShowTip("当前操作不正确", this); }
        }
		#endregion
		#region [ 计划号码列删除 ]
		void Button_Click_DeleteRow(object sender, RoutedEventArgs e)
		{
			// The bet is matched by Id against the button's Tag; when no bet matches, nothing is
			// asked or removed.
			var bettingItem = _planTestItem.BettingTestList.FirstOrDefault(a => a.Id.Equals(((Button)sender).Tag.ToString()));
			if (bettingItem != null)
			{
				string deleteMessage = string.Format("选择要删除的计划测试计算数据项 ？");
				if (Messages.ShowBox(null, deleteMessage, "删除选择计划数据", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) ==
				MessageBoxResult.OK)
				{
					_planTestItem.BettingTestList.Remove(bettingItem);

					// Headers are set only as rows load, so the remaining rows are numbered again
					// after the removal; rows with no generated container return null and are
					// skipped.
					DataGridRow row = null;
					foreach (var item in DG_BettingTestResult.Items)
					{
						row = DG_BettingTestResult.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
						if (row != null)
							row.Header = row.GetIndex() + 1;
					}
				};
			}
		}
		#endregion
		#region [ 计划发送(目前只发送QQ端) ]
		void Button_Click_SendQQinfo(object sender, RoutedEventArgs e)
		{
			try
			{
				// At least one target with IsSend set is required.
				if (App.PlanTestProject.PlanTestQQSendsList.Where(a => a.IsSend).Count() <= 0)
				{
					Messages.ShowTip("请设置需要发送的计划测试对象", this);
					return;
				}

				string sendText = TB_DispalyText.Text;
				// Text made only of EPublic.Line separators counts as empty.
				if (string.IsNullOrEmpty(sendText.Replace(EPublic.Line, System.String.Empty)))
				{
					Messages.ShowTip("当前没有计划测试内容", this);
					return;
				}

				SendToObject sendMessage = new SendToObject();
				sendMessage.SendCompleteResult += delegate(object sd, EventArgs ea)
				{
					// An empty string from the sender means success; any other text is shown as a
					// failure.
					Messages.ShowTip(string.IsNullOrEmpty(sd.ToString()) ? "计划发送完成" : "发送失败，请检查当前QQ端是否正常", this);
				};

				// The image setting wins over the text setting; when neither is set, nothing is
				// sent and no message is shown.
				if (App.PlanTestProject.QQSendPlanTestSetUp.SendImg)
				{
					System.Windows.Media.Imaging.BitmapSource sendBitmapSource = new Cplan().TestingTxtToSendImg(App.AppCoreProject.GameTypeGroup, sendText);
					sendMessage.SendObject(App.PlanTestProject.PlanTestQQSendsList, sendBitmapSource, 100, 500);
				}
				else if (App.PlanTestProject.QQSendPlanTestSetUp.SendText)
				{
					sendMessage.SendObject(App.PlanTestProject.PlanTestQQSendsList, sendText, 100, 500);
				}
			}
			catch (Exception) { Messages.ShowTip("发送失败，请检查QQ发送端是否设置正常", this); }
		}
		#endregion
		#region [ 选择码位置 ]
		void Button_Click_ChoicePositions(object sender, RoutedEventArgs e)
		{
			// These buttons do nothing in Single selection mode.
			if (LB_TestPositionList.SelectionMode == SelectionMode.Single) return;
			switch (((Button)sender).Tag.ToString())
			{

				// The "Empty" tag selects every position, and "Paste" sets SelectedIndex to -1,
				// which deselects them all.
				case "Empty": LB_TestPositionList.SelectAll(); break;
				case "Paste": LB_TestPositionList.SelectedIndex = -1; break;
			}
		}
		#endregion
		#endregion
	}
}
