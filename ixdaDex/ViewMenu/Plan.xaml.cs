/*
 * Backs the plan menu control: it binds itself to the shared App.PlanProject, trims the tab list
 * and bet-stream visibility from app settings on first load, and turns menu clicks into dialogs or
 * bulk actions over every plan tab. The save, send and copy handlers all walk
 * App.PlanProject.AllPlanItems and read the PlanItem behind each tab's content DataContext. Send
 * handlers gather the flagged plans, format them through Cplan as an image or text, then hand them
 * to SendToObject, whose completion event reports back here. Two tool windows are cached in fields
 * so repeated clicks reuse one instance rather than opening new ones.
 */
using kwBasety.Classs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using ixdaDex.MenuWin;
using ixdaDex.ViewPlan;
using kwCpapi;
using kwControl;
using kwBasety.Enums;
using ixdaDex.ViewModel;
using kwCplan;
using kwBasemo;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// Plan.xaml 的交互逻辑
    /// </summary>
    public partial class Plan : UserControl
    {
        /// <summary>
        /// Holds the plan most recently passed to FormatLoadSetting.
        /// </summary>
        private PlanItem _planItem;
        /// <summary>
        /// Cached custom-send window; its Closing is cancelled so the same instance survives and is
        /// re-shown.
        /// </summary>
        private SendCustomInfo _customSendPlan;
        /// <summary>
        /// Cached bulk-order window; null until the first click on the bulk-order button creates
        /// it.
        /// </summary>
        private AllPlanUpWin _allPlanUpWin;

        public Plan()
        {
            InitializeComponent();
            // Setup runs in Loaded rather than the constructor because it needs the bound data and
            // the control tree to be ready.
            this.Loaded += new RoutedEventHandler(Plan_Loaded);
        }
        /// <summary>
        /// 格式化加载预置设置计划
        /// </summary>
        /// <param name="planItem"></param>
        internal void FormatLoadSetting(PlanItem planItem)
        {
            // Keeps the plan locally and also pushes its formula items and the plan itself into
            // the shared App.PlanProject, which this control uses as its DataContext.
            this._planItem = planItem;
            App.PlanProject .FormulaItems = planItem.FormulaItems;
            App.PlanProject .PlanItemValue  = planItem;
        }
        /// <summary>
        /// 用户控件初始加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Plan_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the control enters the visual tree, so unsubscribing makes
            // this setup run once only.
            this.Loaded -= Plan_Loaded;

            // All bindings in this control resolve against the single shared PlanProject, so other
            // views editing it show up here.
            this.DataContext = App.PlanProject ;

            // Only these two game type groups keep the LBT_PlanI tab; for any other group it is
            // removed from the list box.
            List<EGameTypeGroup> planIGroups = new List<EGameTypeGroup>() { EGameTypeGroup.TiertWelve,  EGameTypeGroup.PK10 };
            if (!planIGroups.Contains(App.AppCoreProject.GameTypeGroup))
            {
                LB_ListBox.Items.Remove(LBT_PlanI);
            }


            // Looks up the first config entry tagged VisiblePlanBetStream; if none exists the
            // null-conditional yields null.
            string betStreamSetting = App.AppCoreProject.AppConfig.FirstOrDefault(c => c.Tag == "VisiblePlanBetStream")?.Value;
            // Only the exact string "false" hides the view; null, "true" or any other value gives
            // "Visible".
            App.PlanProject.EnablePlanview = betStreamSetting == "false" ? "Hidden" : "Visible";
        }
        /// <summary>
        /// 一键撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_AllPlan(object sender, RoutedEventArgs e)
        {
            // The dialog is owned by the main window, which is dimmed to 0.7 opacity before the
            // modal ShowDialog call blocks.
            Window DisAllPlanwin = new DisAllPlan();
            DisAllPlanwin.Owner = Application.Current.MainWindow;
            DisAllPlanwin.Owner.Opacity = 0.7;
            DisAllPlanwin.ShowDialog();
        }
        /// <summary>
        /// 保存计划组(TXT)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_SavePlanGroup(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each entry pairs a plan title with its result lines; a list is used, so two
                // plans with the same title both stay.
                List<KeyValuePair<string, string>> plansList = new List<KeyValuePair<string, string>>();

                string title = string.Empty;
                ICpApi cpApi = new CpApi();
                List<string> resultLines = new List<string>();
                foreach (TabItem item in App.PlanProject.AllPlanItems)
                {
                    // Tab content is cast to ItemTemplate here, and its DataContext must be a
                    // PlanItem or the cast throws into the catch below.
                    PlanItem planItem = (PlanItem)((ItemTemplate)item.Content).DataContext;

                    planItem.ChoiceItemName.ToAnalyPosition();
                    // Each result entry is concatenated into one line; for example an entry made
                    // of "1","2","3" becomes "123".
                    resultLines = planItem.AutoGroupResult.ResultList.Select(c => string.Concat(c)).ToList();

                    title = planItem.TitleName;
                    
                    // Lines are joined with CRLF, so a plan with results "123" and "456" is stored
                    // as "123\r\n456".
                    plansList.Add(new KeyValuePair<string, string>(title, string.Join("\r\n", resultLines)));
                }

                // With no tabs at all nothing is written and the user gets a "nothing to save" tip
                // instead.
                if (plansList.Count >= 1)
                {
                    cpApi.SaveFileToFolder(plansList, "保存计划");
                }
                else
                {
                    Messages.ShowTip("当前没有计划可保存。", Application.Current.MainWindow);
                }
            }
            catch (Exception)
            {
                // Any exception while reading plans or writing files ends in one generic failure
                // tip; nothing is rethrown.
                Messages.ShowTip("保存失败。", Application.Current.MainWindow);
            }
        }
        /// <summary>
        /// QQ号码设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_QQList(object sender, RoutedEventArgs e)
        {
            // The argument 0 is passed straight to the QQSendList constructor.
            Window qqSendListWin = new QQSendList(0);
            qqSendListWin.Owner = Application.Current.MainWindow;
            qqSendListWin.Owner.Opacity = 0.7;
            qqSendListWin.ShowDialog();

        }
        /// <summary>
        /// 微信号码设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_WeChatList(object sender, RoutedEventArgs e)
        {
            // Unlike the QQ list, this dialog leaves the main window's opacity unchanged.
            Window wechatSendListWin = new WechatSendList(0);
            wechatSendListWin.Owner = Application.Current.MainWindow;
            wechatSendListWin.ShowDialog();
        }
        /// <summary>
        /// QQ发投设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_QQListSetUp(object sender, RoutedEventArgs e)
        {
            Window sendPlanSetUpWin = new SendPlanSetUp();
            sendPlanSetUpWin.Owner = Application.Current.MainWindow;
            sendPlanSetUpWin.Owner.Opacity = 0.7;
            sendPlanSetUpWin.ShowDialog();
        }
        /// <summary>
        /// QQ号码发投
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_QQListSendPlan(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sending needs at least one recipient marked IsSend; otherwise the user is told
                // there is no receiver.
                if (App.PlanProject.PlanBetQQSendsList.Where(c => c.IsSend).Count() >= 1)
                {
                    List<PlanItem> SendPlanList = new List<PlanItem>();

                    for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++)
                    {
                        // Tab content is cast to UserControl here; its DataContext is read as the
                        // PlanItem.
                        PlanItem planItem = (PlanItem)((UserControl)App.PlanProject.AllPlanItems[i].Content).DataContext;
                        // Only plans flagged IsQQSend are included in the batch.
                        if (planItem.IsQQSend)
                        {
                            SendPlanList.Add(planItem);
                        }
                    }
                    if (SendPlanList.Count >= 1)
                    {
                        SendToObject sendToObject = new SendToObject();
                        // A new SendToObject is created per click, so each click attaches its
                        // handler to a fresh sender object.
                        sendToObject.SendCompleteResult += new EventHandler(SendObject_SendCompleteResult);
                        ICplan cplan = new Cplan();
                        // Image mode wins when both SendImg and SendText are set; when neither is
                        // set, nothing is sent and no tip is shown.
                        if (App.PlanProject.QQSendPlanBetSetUp.SendImg)
                        {
                            //格式化投注发送图片
                            BitmapSource SendImgData = cplan.FormulaFormatSendImg(App.AppCoreProject.GameTypeGroup,SendPlanList);
                            // The full recipient list is passed along with 100 and the configured
                            // SendSpan.
                            sendToObject.SendObject(App.PlanProject.PlanBetQQSendsList,SendImgData
                                , 100, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                        }
                        else if (App.PlanProject.QQSendPlanBetSetUp.SendText)
                        {
                            //格式化投注发送投注内容
                            string SendText = cplan.FormulaFormatSendText(App.AppCoreProject.GameTypeGroup,SendPlanList);
                            sendToObject.SendObject(App.PlanProject.PlanBetQQSendsList, SendText
                                , 100, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                        }
                    }
                    else
                    {
                        Messages.ShowTip("没有可发投的计划", Application.Current.MainWindow);
                    }
                }
                else
                {
                    Messages.ShowTip("没有接受对象", Application.Current.MainWindow);
                }
            }
            catch (Exception)
            {
                Messages.ShowTip("发投出错", Application.Current.MainWindow);
            }
        }
        /// <summary>
        /// 微信号码发投
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_WechatListSendPlan(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same flow as the QQ send, but the recipients come from PlanBetWechatSendsList.
                if (App.PlanProject.PlanBetWechatSendsList.Where(c => c.IsSend).Count() >= 1)
                {
                    List<PlanItem> SendPlanList = new List<PlanItem>();

                    for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++)
                    {
                        PlanItem planItem = (PlanItem)((UserControl)App.PlanProject.AllPlanItems[i].Content).DataContext;
                        // Plans are chosen by the same IsQQSend flag as in the QQ path.
                        if (planItem.IsQQSend)
                        {
                            SendPlanList.Add(planItem);
                        }
                    }
                    if (SendPlanList.Count >= 1)
                    {
                        SendToObject sendToObject = new SendToObject();
                        sendToObject.SendCompleteResult += new EventHandler(SendObject_SendCompleteResult_1);
                        ICplan cplan = new Cplan();
                        // Image or text mode and the send interval are read from
                        // QQSendPlanBetSetUp, as in the QQ path.
                        if (App.PlanProject.QQSendPlanBetSetUp.SendImg)
                        {
                            //格式化投注发送图片
                            BitmapSource SendImgData = cplan.FormulaFormatSendImg(App.AppCoreProject.GameTypeGroup,SendPlanList);
                            sendToObject.SendObject(App.PlanProject.PlanBetWechatSendsList, SendImgData
                                , 100, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                        }
                        else if (App.PlanProject.QQSendPlanBetSetUp.SendText)
                        {
                            //格式化投注发送投注内容
                            string SendText = cplan.FormulaFormatSendText(App.AppCoreProject.GameTypeGroup,SendPlanList);
                            sendToObject.SendObject(App.PlanProject.PlanBetWechatSendsList, SendText
                                , 100, App.PlanProject.QQSendPlanBetSetUp.SendSpan);
                        }
                    }
                    else
                    {
                        Messages.ShowTip("没有可发投的计划", Application.Current.MainWindow);
                    }
                }
                else
                {
                    Messages.ShowTip("没有接受对象", Application.Current.MainWindow);
                }
            }
            catch (Exception)
            {
                Messages.ShowTip("发投出错", Application.Current.MainWindow);
            }
        }

       
        /// <summary>
        /// 拷贝计划数据到剪切板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_CopySendsData(object sender, RoutedEventArgs e)
        {
            try
            {
                List<PlanItem> SendPlanList = new List<PlanItem>();

                // Collects the same IsQQSend-flagged plans the send handlers use, so the clipboard
                // gets the text a text send would produce.
                for (int i = 0; i < App.PlanProject.AllPlanItems.Count; i++)
                {
                    PlanItem planItem = (PlanItem)((UserControl)App.PlanProject.AllPlanItems[i].Content).DataContext;
                    if (planItem.IsQQSend)
                    {
                        SendPlanList.Add(planItem);
                    }
                }
                ICplan cplan = new Cplan();
                // The formatted text is placed on the clipboard even when no plan is flagged.
                Clipboard.SetDataObject(cplan.FormulaFormatSendText(App.AppCoreProject.GameTypeGroup,SendPlanList));

                Messages.ShowTip("计划数据已复制",Application.Current.MainWindow);
            }
            catch (Exception)
            {
                Messages.ShowTip("复制出错", Application.Current.MainWindow);
            }
           
        }

        private void SendObject_SendCompleteResult(object sender, EventArgs e)
        {
            // The sender's text is read as the result: empty means sent, any other text means
            // there was no receiver.
            Messages.ShowTip(string.IsNullOrEmpty(sender.ToString()) ? "已发送！" : "没有接收者！", this);
        }

        private void SendObject_SendCompleteResult_1(object sender, EventArgs e)
        {
            // Same result handling as the QQ callback, wired up from the WeChat send.
            Messages.ShowTip(string.IsNullOrEmpty(sender.ToString()) ? "已发送！" : "没有接收者！", this);
        }
        
        /// <summary>
        /// 一键挂单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_AllPlanUp(object sender, RoutedEventArgs e)
        {
            // The first click only creates and shows the window; later clicks bring it forward and
            // start it with 300.
            if (_allPlanUpWin == null)
            {
                _allPlanUpWin = new AllPlanUpWin();
                _allPlanUpWin.Show();
            }
            else
            {
                _allPlanUpWin.ShowActivate();
                _allPlanUpWin.StartDisAllPlan(300);
            }
        }
        /// <summary>
        /// 自定义计划发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_CustomSendPlan(object sender, RoutedEventArgs e)
        {
            if (_customSendPlan == null)
            {
                _customSendPlan = new SendCustomInfo();

                // Cancelling Closing and hiding the window keeps the cached instance usable, so
                // its field never has to be reset.
                _customSendPlan.Closing += (sd, ea) =>
                {
                    ((Window)sd).Hide(); ea.Cancel = true;
                };
                _customSendPlan.Show();
            }
            else
            {
                // Later clicks re-show and activate the hidden window, so any state it holds
                // carries over.
                _customSendPlan.ShowActivate();
            }
        }


        /// <summary>
        ///  计划组优惠登录界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BT_VIP_Login_Clikc(object sender, RoutedEventArgs e)
        {
            // Modal dialog owned by the main window; the main window's opacity is left as it is.
            Window Promisewin = new VipPanel();
            Promisewin.Owner = Application.Current.MainWindow;
            Promisewin.ShowDialog();
        }

        private void BT_Search_Click(object sender, RoutedEventArgs e)
        {
            // Sets the main window to 0.7 opacity, then opens the Promises dialog modally.
            Window promisesWin = new Promises();
            promisesWin.Owner = Application.Current.MainWindow;
            promisesWin.Owner.Opacity = 0.7;
            promisesWin.ShowDialog();
        }
        private void BT_HuanYuan_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the search button: dim the owner window, then open the dialog
            // modally.
            Window votivePromisesWin = new VotivePromises();
            votivePromisesWin.Owner = Application.Current.MainWindow;
            votivePromisesWin.Owner.Opacity = 0.7;

            votivePromisesWin.ShowDialog();
        }
    }
}
