/*
 * Runs the main panel: a menu opens plan panels as tabs, a notice list opens notices, and an
 * advert panel rotates images. SetChoiceItemList must run first, because it binds the menu and tab
 * list and subscribes every other handler in this class. Each tab in App.PlanProject.AllPlanItems
 * holds an ItemTemplate whose DataContext is a PlanItem, and the handlers cast on that shape. When
 * lottery data changes, each panel reloads its formula and the plan set is saved. When formulas
 * complete, flagged plan items are formatted as image and/or text and handed to SendToObject,
 * first for PlanBetQQSendsList and then for PlanBetWechatSendsList.
 */
namespace ixdaDex.ViewPlan
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using kwBasemo;
    using kwBasety;
    using kwBasety.Classs;
    using kwBasety.Structs;
    using ixdaDex.ViewMenu;
    using ixdaDex.ViewModel;
    using elreTra;
    using kwControl;
    using kwControl.Controls;
    using kwCpapi;
    using kwCplan;
    using kwCon;

    /// <summary>
    /// MainPanel.xaml 的交互逻辑
    /// </summary>
    public partial class MainPanel : UserControl
    {
/// <summary>
/// 主面板
/// </summary>
public MainPanel() {
    // Only builds the XAML controls; no handler is subscribed until SetChoiceItemList runs.
    InitializeComponent();
}

/// <summary>
/// 设置主菜单项目
/// </summary>
/// <param name="choiceItems">List of ListViewChoiceItem</param>
internal void SetChoiceItemList(List<ListViewChoiceItem> choiceItems) {
    CT_ListViewGroup.ItemsSource = choiceItems;

    // CT_ListViewGroup_SelectionChanged turns a menu pick into a new or existing plan tab.
    CT_ListViewGroup.SelectionChanged += new SelectionChangedEventHandler(CT_ListViewGroup_SelectionChanged);

    MainHelper.FirstReadMainImg(BT_AdvImg, "首页数据加载完成，您可以先添加方案等待开奖，也可查询历史开奖记录验证算法！");

    // XAML bindings resolve against App.PlanProject, and TB_PlanList shows the same AllPlanItems
    // collection that the menu, restore and delete handlers add to and remove from.
    this.DataContext = App.PlanProject;
    TB_PlanList.ItemsSource = App.PlanProject.AllPlanItems;
    TB_PlanList.DeleteTabItems += new RoutedEventHandler(TB_PlanList_DeleteTabItems);

    App.PlanProject.FormulaComplete += new EventHandler(PlanProject_FormulaComplete);
    App.AppCoreProject.LotteryDatacChangedEvent += new EventHandler(AppCoreProject_LotteryDatacChanged);

    /** 读取公告 */
    LVN_ListViewNotice.Loaded += new RoutedEventHandler(LVN_ListViewNotice_Loaded);/** 执行LVN_ListViewNotice_Loaded方法 */
    App.AppCoreProject.AllAdverWinCompleteEvent += new EventHandler(AppCoreProject_AllAdverWinCompleteEvent);
}

/// <summary>
/// 读取公告信息
/// </summary>
private void LVN_ListViewNotice_Loaded(object sender, RoutedEventArgs e) {
    // The handler removes itself so the notice list is bound and subscribed only on the first
    // Loaded, even if Loaded fires again later.
    LVN_ListViewNotice.Loaded -= new RoutedEventHandler(LVN_ListViewNotice_Loaded);
    LVN_ListViewNotice.SelectionChanged += new SelectionChangedEventHandler(LVN_ListViewNotice_SelectionChanged);
    LVN_ListViewNotice.ItemsSource = App.AppCoreProject.AppEoticeTitle;
}

/// <summary>
/// 公告事件
/// </summary>
private void LVN_ListViewNotice_SelectionChanged(object sender, SelectionChangedEventArgs e) {
    if (LVN_ListViewNotice.SelectedItem != null) {
        AppEoticeTitle notice = (AppEoticeTitle)LVN_ListViewNotice.SelectedItem;
        // Clearing the selection right after reading it lets the same notice be clicked again; the
        // re-raised SelectionChanged sees a null SelectedItem and does nothing.
        LVN_ListViewNotice.SelectedIndex = -1;

        // EoticeType 2 opens EoticeUri, 0 and 1 open a modal notice window owned by the main
        // window, and any other value is ignored.
        if (notice.EoticeType == 2) {
            ExtendedFun.OpenUri(notice.EoticeUri);
        } else {
            if (notice.EoticeType == 0 || notice.EoticeType == 1) {
                Window noticeWindow = new ixdaDex.TitleControl.AppEoticeWin(notice.EoticeType);
                noticeWindow.Owner = Application.Current.MainWindow;
                noticeWindow.ShowDialog();
            }
        }
    }
}

/// <summary>
/// 自动更新可投方案开奖计划开奖期号和彩种类型
/// </summary>
private void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e) {
    // With no tabs nothing happens; otherwise every panel reloads its formula, then the current
    // plans are saved through SetPlan and FormulaUpComplete is set.
    if (App.PlanProject.AllPlanItems.Count >= 1) {
        for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++) {
            ((ItemTemplate)App.PlanProject.AllPlanItems[i].Content).StartLoadingFormula(false);
        }

        ISetingInfo setingInfo = new SetingInfo(); setingInfo.SetPlan();
        App.PlanProject.FormulaUpComplete = true;
    }
}

/// <summary>
/// 方案模型生成完成后事件
/// </summary>
void PlanProject_FormulaComplete(object sender, EventArgs e) {
    try {
        // Nothing is formatted or sent unless at least one entry in either send list has IsSend
        // set.
        if (App.PlanProject.PlanBetQQSendsList.Where(a => a.IsSend).Count() >= 1 ||
            App.PlanProject.PlanBetWechatSendsList.Where(a => a.IsSend).Count() >= 1) {
            ///发送QQ和微信
            List<PlanItem> qqSend = new List<PlanItem>();
            for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++) {
                // Only tabs whose PlanItem has IsQQSend are gathered for the first send stage.
                PlanItem setup = (PlanItem)((UserControl)App.PlanProject.AllPlanItems[i].Content).DataContext;
                if (setup.IsQQSend) {
                    qqSend.Add(setup);
                }
            }

            if (qqSend.Count >= 1) {
                SendToObject qqSender = new SendToObject();
                qqSender.SendCompleteResult += (sd, ea) => {
                    // The callback counts an empty sd.ToString() as success and any other text as
                    // failure.
                    Messages.ShowTip(string.IsNullOrEmpty(sd.ToString()) ? "QQ发送完成" : "发送失败，请稍候再试！", this);
                };

                ICplan qqPlan = new Cplan();

                ///图片样式
                if (App.PlanProject.QQSendPlanBetSetUp.SendImg) {
                    BitmapSource sendImg = qqPlan.FormulaFormatSendImg(App.AppCoreProject.GameTypeGroup, qqSend);
                    // The delay passed is SendSleep * 2000, so a SendSleep of 3 passes 6000; when
                    // SendImg and SendText are both true, SendObject is called twice, once with
                    // the image and once with the text.
                    qqSender.SendObject(App.PlanProject.PlanBetQQSendsList, sendImg, App.PlanProject.QQSendPlanBetSetUp.SendSleep * 2000, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                }

                ///文本样式
                if (App.PlanProject.QQSendPlanBetSetUp.SendText) {
                    string sendText = qqPlan.FormulaFormatSendText(App.AppCoreProject.GameTypeGroup, qqSend);
                    qqSender.SendObject(App.PlanProject.PlanBetQQSendsList, sendText, App.PlanProject.QQSendPlanBetSetUp.SendSleep * 2000, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                }
            }

            // The pause blocks whichever thread raised FormulaComplete before the second list is
            // built.
            System.Threading.Thread.Sleep(5000);//推荐处理完成休眠5秒钟，让数据处理彻底完成

            List<PlanItem> wcSend = new List<PlanItem>();
            for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++) {
                PlanItem setup = (PlanItem)((UserControl)App.PlanProject.AllPlanItems[i].Content).DataContext;
                // The second stage picks tabs by IsWechatSend, independent of the first stage's
                // choice.
                if (setup.IsWechatSend) {
                    wcSend.Add(setup);
                }
            }

            if (wcSend.Count >= 1) {
                SendToObject wechatSender = new SendToObject();
                wechatSender.SendCompleteResult += (sd, ea) => {
                    Messages.ShowTip(string.IsNullOrEmpty(sd.ToString()) ? "微信发送完成" : "发送失败，请稍候再试！", this);
                };

                ICplan wechatPlan = new Cplan();

                ///图片样式
                if (App.PlanProject.QQSendPlanBetSetUp.SendImg) {
                    BitmapSource sendImg = wechatPlan.FormulaFormatSendImg(App.AppCoreProject.GameTypeGroup, wcSend);
                    wechatSender.SendObject(App.PlanProject.PlanBetWechatSendsList, sendImg, App.PlanProject.QQSendPlanBetSetUp.SendSleep * 2000, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                }

                ///文本样式
                if (App.PlanProject.QQSendPlanBetSetUp.SendText) {
                    string sendText = wechatPlan.FormulaFormatSendText(App.AppCoreProject.GameTypeGroup, wcSend);
                    wechatSender.SendObject(App.PlanProject.PlanBetWechatSendsList, sendText, App.PlanProject.QQSendPlanBetSetUp.SendSleep * 2000, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                }
            }
        }
    } catch (Exception) {
        // Any exception in either stage stops the rest of the sending and shows one tip on the
        // main window.
        Messages.ShowTip("生成推荐错误，请稍候再试！", Application.Current.MainWindow);
    }
}

/// <summary>
/// 设置构造方案面板和注单样式
/// </summary>
internal void SetDefaultChart() {
    try {
        List<PlanItem> planItems = null; int tabIndex = 0;
        // GetPlan returns the saved plan items and the tab index that was selected when they were
        // saved.
        ISetingInfo setInfo = new SetingInfo(); setInfo.GetPlan(out planItems, out tabIndex);

        // With saved plans, one tab per PlanItem is rebuilt and the saved tab reselected; with
        // none, or on any exception, selecting menu item 0 opens a fresh plan tab through
        // CT_ListViewGroup_SelectionChanged.
        if (planItems.Count >= 1) {
            /** 因为是程序启动异步读取的配置文件,方案构造面板或注单样式是在其它线程中创建的,这会使无法使用上述方法显示TabItem,
             *  所以需要由另外加载TabItem来临时代替构造面板或注单样式TabItem显示 */
            for (int i = 0; i < planItems.Count; i++) {
                ItemTemplate planPanel = new ItemTemplate();
                planPanel.FormatLoadSetting(planItems[i]);

                // This Plan is loaded with the same setting but is not kept; only planPanel
                // becomes the tab content.
                Plan sendFormat = new Plan();
                sendFormat.FormatLoadSetting(planItems[i]);

                TabItem tabItem = new TabItem() { Header = planItems[i].TitleName, Content = planPanel };
                App.PlanProject.AllPlanItems.Add(tabItem);
            }

            TB_PlanList.SelectedIndex = tabIndex;
        } else {
            CT_ListViewGroup.SelectedIndex = 0;
        }
    } catch (Exception) {
        CT_ListViewGroup.SelectedIndex = 0;
    }
}

/// <summary>
/// 删除没有用的TabItem
/// </summary>
private void TB_PlanList_DeleteTabItems(object sender, RoutedEventArgs e) {
    try {
        // The sender is expected to be the List<TabItem> to delete; each tab's content is cleared
        // before it leaves AllPlanItems, then a full collection is forced. Any other sender type
        // throws, is caught, and shows a tip.
        List<TabItem> tabItems = (List<TabItem>)sender;
        for (int i = 0; i < tabItems.Count; i++) {
            tabItems[i].Content = null;
            App.PlanProject.AllPlanItems.Remove(tabItems[i]);
        }
        System.GC.Collect();
    } catch (Exception) {
        Messages.ShowTip("删除方案切换项目错误，请稍候再试！", TB_PlanList);
    }
}

/// <summary>
/// 菜单事件
/// </summary>
private void CT_ListViewGroup_SelectionChanged(object sender, RoutedEventArgs e) {
    // Whatever branch runs, the selection is reset to -1 afterwards so the same menu item can be
    // chosen again; that reset re-raises this event with a null SelectedItem, which this check
    // skips.
    if (CT_ListViewGroup.SelectedItem != null) {
        // At 10 or more open tabs a message box is shown and no tab is opened or selected.
        if (App.PlanProject.AllPlanItems.Count >= 10) {
            Messages.ShowBox(null, "亲，你的构造方案面板已达到10个了，为了软件能更流畅运行，非常感谢对星河方案系统的购买和支持！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        } else {
            ListViewChoiceItem choiceItem = (ListViewChoiceItem)CT_ListViewGroup.SelectedItem;
            TabItem matchingTab = null;

            // A tab matches only when both its ChoiceItemName and IsSure equal the chosen item's;
            // the first match is selected instead of opening a duplicate.
            for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++) {
                PlanItem openPlan = (PlanItem)((ItemTemplate)App.PlanProject.AllPlanItems[i].Content).DataContext;
                if (choiceItem.Name.Equals(openPlan.ChoiceItemName)) {
                    if (openPlan.IsSure.Equals(choiceItem.IsSure)) {
                        matchingTab = App.PlanProject.AllPlanItems[i]; break;
                    }
                }
            }

            if (matchingTab != null) {
                TB_PlanList.SelectedItem = matchingTab;
            } else {
                // The title joins the description of Name with one suffix for IsSure true and
                // another for false, so the two variants get distinct tabs.
                string titleName = string.Format("{0} GG{1}", choiceItem.Name.ToDescription(), choiceItem.IsSure ? "单式" : "复式");
                PlanItem planItem = new PlanItem() {
                    TitleName = titleName,
                    ChoiceItemName = choiceItem.Name,
                    ChoiceItemGroupName = choiceItem.GroupItem.GroupName,
                    IsSure = choiceItem.IsSure,
                };

                ItemTemplate planPanel = new ItemTemplate();
                planPanel.FormatBindingValue(planItem);

                // IsSelected makes the new tab the active one as soon as it is added.
                TabItem tabItem = new TabItem() { Header = titleName, Content = planPanel, IsSelected = true };
                App.PlanProject.AllPlanItems.Add(tabItem);
            }
        }
    } CT_ListViewGroup.SelectedIndex = -1;
}

private void BT_Upload_Click(object sender, RoutedEventArgs e) {
}

 #region "方案母版广告栏显示"

/// <summary>
/// 广告栏显示对象
/// </summary>
private NoticeAdver _noticeAdverPanel;

/// <summary>
/// 所有方案母版广告加载完成事件
/// </summary>
private void AppCoreProject_AllAdverWinCompleteEvent(object sender, EventArgs e) {
    // Advert change notifications are subscribed only once all adverts have loaded, and the panel
    // is filled immediately rather than waiting for the first change.
    App.AppCoreProject.AppAdverLeftUpChangedEvent += new EventHandler(AppCoreProject_AppAdverLeftUpChangedEvent);
    RefreshAdver(); //刷新广告栏
}

/// <summary>
/// 广告栏刷新更新事件
/// </summary>
private void AppCoreProject_AppAdverLeftUpChangedEvent(object sender, EventArgs e) {
    RefreshAdver(); //刷新广告栏
}

#region "刷新广告栏"

/// <summary>
/// 刷新方案母版广告栏
/// </summary>
private void RefreshAdver() {
    // The old panel is closed and detached first, so a refresh never stacks two panels; a new one
    // is built only when AppAdverLeft exists with UseState true and the image list from
    // _AdvLeftFilePath has at least one image. Exceptions are swallowed, leaving the root empty or
    // unchanged.
    try {
        ///先关闭旧的
        if (_noticeAdverPanel != null) {
            _noticeAdverPanel.Close();
            P_NoticeAdverRoot.Child = null;
        }

        ///再创建新的
        if (App.AppCoreProject.AppAdverLeft != null && App.AppCoreProject.AppAdverLeft.UseState) {
            AdverImgList adverImages = ((IBase)new Base()).GetAdverImgList(App.HelpwinPathProject._AdvLeftFilePath);
            if (adverImages.Count >= 1) {
                _noticeAdverPanel = new NoticeAdver(P_ImgPlaneRoot, adverImages);
                P_NoticeAdverRoot.Child = _noticeAdverPanel; _noticeAdverPanel.StartRun(); //先显示，再加载图片
            }
        }
    } catch (Exception) {

    }
}

#endregion

#endregion
}
}
