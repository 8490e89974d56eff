/*
 * Links a left-hand list of test choices to a right-hand tab control, whose items come from
 * App.PlanTestProject.AllPlanTestItems. Picking a choice selects the open tab with the same test
 * name, or else creates a new TestTemplate tab; the list selection is then reset so the same
 * choice can be picked again. Closing tabs passes each test's PlanTestItem to SetPlanTestBet,
 * clears the tab's content and removes the tab from the shared collection. Lottery data changes
 * and send setup changes are passed on to every open TestTemplate tab. SetChoiceItemList attaches
 * all of these handlers, so they stay inactive until it is called.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using kwBasety.Structs;
using kwBasemo;
using kwControl;

namespace ixdaDex.ViewPlanTest
{
    public partial class MainPanel
    {
        public MainPanel()
        {
            InitializeComponent();
        }

        #region 初把数据设置
        /// <summary>
        /// 初始化子区域的选择项
        /// </summary>
        internal void SetChoiceItemList(List<ListViewChoiceItem> testList)
        {
            //左边区
            CT_ListViewGroup.ItemsSource = testList;
            MainHelper.FirstReadMainImg(BT_AdvImg, "PlanTestAdv");
            //绑定列表选择事件
            CT_ListViewGroup.SelectionChanged += CT_ListViewGroup_SelectionChanged;

            //右边区
            TB_PlanTestList.ItemsSource = App.PlanTestProject.AllPlanTestItems;
            // The tab control reports the tabs being closed as a List<TabItem> passed in sender,
            // which the handler casts.
            TB_PlanTestList.DeleteTabItems += TB_PlanTestList_DeleteTabItems;

            App.AppCoreProject.LotteryDatacChangedEvent += AppCoreProject_LotteryDatacChanged;
            //显示可以发送
           App.PlanTestProject.QQSendPlanTestSetUpChanged += PlanTestProject_QQSendPlanTestSetUpChanged;
        }

        void PlanTestProject_QQSendPlanTestSetUpChanged(object sender, EventArgs e)
        {
            // Tabs whose content is not a TestTemplate are skipped.
            for (int i = 0; i < App.PlanTestProject.AllPlanTestItems.Count; i++)
            {
                if (App.PlanTestProject.AllPlanTestItems[i].Content is ViewPlanTest.TestTemplate)
                {
                    (App.PlanTestProject.AllPlanTestItems[i].Content as ViewPlanTest.TestTemplate).RefreshPlanSend();
                }
            }
        }

        /// <summary>
        /// Each lottery data change calls StartPlanTest on every open TestTemplate tab.
        /// </summary>
        void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < App.PlanTestProject.AllPlanTestItems.Count; i++)
            {
                if (App.PlanTestProject.AllPlanTestItems[i].Content is ViewPlanTest.TestTemplate)
                {
                    (App.PlanTestProject.AllPlanTestItems[i].Content as ViewPlanTest.TestTemplate).StartPlanTest();
                }
            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 删除方案选项卡时,保存方案设置并释放其内容
        /// </summary>
        void TB_PlanTestList_DeleteTabItems(object sender, RoutedEventArgs e)
        {
            try
            {
                // If sender is not a List<TabItem>, the cast throws and the catch below shows the
                // tip instead.
                List<TabItem> closingTabs = (List<TabItem>)sender;
                kwBasemo.PlanTestItem planItem;
                // One SetingInfo instance is reused to save every closing test.
                kwCon.ISetingInfo setingInfo = new kwCon.SetingInfo();
                for (int i = 0; i < closingTabs.Count; i++)
                {
                    if (closingTabs[i].Content is ViewPlanTest.TestTemplate)
                    {
                        // The TestTemplate's DataContext is assumed to be a PlanTestItem, which is
                        // the model SetPlanTestBet receives.
                        planItem = (kwBasemo.PlanTestItem)(closingTabs[i].Content as ViewPlanTest.TestTemplate).DataContext;
                        setingInfo.SetPlanTestBet(planItem);
                        planItem = null;

                    }
                    // The content is cleared before removal so the tab no longer references the
                    // panel.
                    closingTabs[i].Content = null;
                    // Removing the tab from the bound collection also removes it from
                    // TB_PlanTestList.
                    App.PlanTestProject.AllPlanTestItems.Remove(closingTabs[i]);
                }
                //释放不用的内存
                GC.Collect();
            }
            catch(Exception)
            {
                // A failure partway through leaves earlier tabs already removed and later ones
                // still open.
                Messages.ShowTip("释放方案所占内存失败！", TB_PlanTestList);
            }
           
        }

        /// <summary>
        /// 当列表设置的值改变时，触发该方法
        /// </summary>
        void CT_ListViewGroup_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Setting SelectedIndex to -1 at the end raises this handler again with no selection;
            // this check limits that second call to the reset and collection.
            if (CT_ListViewGroup.SelectedItem != null)
            {
                ListViewChoiceItem item = (ListViewChoiceItem)CT_ListViewGroup.SelectedItem;

                //判断该对象是否已经存在
                TabItem viewTab = null;
                for (int i = 0; i < App.PlanTestProject.AllPlanTestItems.Count; i++)
                {
                    // Unlike the other handlers, this cast does not check the content type, so
                    // every tab's content must be a UserControl whose DataContext is a
                    // PlanTestItem.
                    UserControl panel = (UserControl)App.PlanTestProject.AllPlanTestItems[i].Content;
                    // Tabs are matched by test name, and the first match wins, so each choice name
                    // maps to at most one tab.
                    if (item.Name.Equals(((kwBasemo.PlanTestItem)panel.DataContext).ChoiceTestName))
                    {
                        viewTab = App.PlanTestProject.AllPlanTestItems[i];
                        break;
                    }
                }
                if (viewTab != null)
                {
                    TB_PlanTestList.SelectedItem = viewTab;
                }
                else
                {
                    //creat Data model
                    kwBasemo.PlanTestItem testItem = new  kwBasemo.PlanTestItem()
                    {
                        ChoiceTestName = item.Name,
                        ChoiceTestGroupName = item.GroupItem.GroupName,
                    };
                    //start 开始在面板显示
                    TestTemplate testPanel = new TestTemplate();
                    testPanel.FormatBindingValue(testItem);

                    //update tabitem list
                    TabItem tabItem = new TabItem()
                    {
                        Header = item.Name.ToDescription(),
                        Content = testPanel,
                        IsSelected = true,
                    };
                    // Adding the tab to the bound collection shows it, and IsSelected brings it to
                    // the front.
                    App.PlanTestProject.AllPlanTestItems.Add(tabItem);
                }
               
            }

            //还原显示
            CT_ListViewGroup.SelectedIndex  = -1;
             //释放不用的内存
            GC.Collect();
        }

        #endregion

        
    }
}
