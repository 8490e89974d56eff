/*
 * Code-behind for the plan test menu panel. Data binding waits for the first Loaded event, when
 * the panel binds to the plan project and reads the plan-view switch from app config. A
 * context-menu action gathers the plan test items shown as test templates, formats them into send
 * text and copies it to the clipboard. The QQ and WeChat button handlers open modal setup and
 * send-list windows owned by the main window, and a saved send-choice edit is flagged on the
 * shared plan test project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using kwBasemo;
using kwControl;
using kwCplan;
using kwBasety.Enums;
using kwBasety.Classs;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// PlanTest.xaml 的交互逻辑
    /// </summary>
    public partial class PlanTest : UserControl
    {
        public PlanTest()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(Plan_Loaded);
        }

        /// <summary>
        /// 主面板页都正常加载时,启用数据绑定,避免面板切换不顺畅。
        /// </summary>
        private void Plan_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes this setup run only once, even if the control is unloaded
            // and loaded again when panels switch.
            base.Loaded -= (Plan_Loaded);

            base.DataContext = (App.PlanProject);

            // 启用“方案图”功能。
            string enablePlanview_Value = App.AppCoreProject.AppConfig.FirstOrDefault(w => w.Tag == "EnablePlanview")?.Value;
            if (enablePlanview_Value == "1")
            {
                App.PlanProject.EnablePlanview = kwEnable.Yes;
            }
            else
            {
                App.PlanProject.EnablePlanview = kwEnable.No;
            }
        }

        private void MenuItem_Click_CopySendsData(object sender, RoutedEventArgs e)
        {
            try
            {
                List<PlanTestItem> planTestItems = new List<PlanTestItem>();
                // Only items whose Content is a TestTemplate contribute, and each one's
                // DataContext must be a PlanTestItem; otherwise the cast throws and the catch
                // below reports the failure.
                for (int i = 0; i < App.PlanTestProject.AllPlanTestItems.Count; i++)
                {
                    if (App.PlanTestProject.AllPlanTestItems[i].Content is ViewPlanTest.TestTemplate)
                    {
                        planTestItems.Add((PlanTestItem)(((ViewPlanTest.TestTemplate)App.PlanTestProject.AllPlanTestItems[i].Content).DataContext));
                    }
                }

                // The send text depends on the core project's game type group as well as on the
                // collected items.
                string sendText = ((ICplan)new Cplan()).TestingFormatSendText(App.AppCoreProject.GameTypeGroup, planTestItems);

                Clipboard.SetDataObject(sendText);

                Messages.ShowTip("已复制计划发送文本", Application.Current.MainWindow);

            }
            catch (Exception)
            {
                Messages.ShowTip("复制文本失败", Application.Current.MainWindow);
            }


        }

        private void Menu_Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            string tag = button.Tag.ToString();

            // A Tag that matches no case does nothing.
            switch (tag)
            {
                case "BonusSetUp":
                    MenuWin.BonusSetUp bonusSetUp = new MenuWin.BonusSetUp();
                    bonusSetUp.Owner = Application.Current.MainWindow;
                    // The QQ menu sets the owner's opacity to 0.7 before the modal dialog is
                    // shown, while the WeChat handler below leaves opacity unchanged.
                    bonusSetUp.Owner.Opacity = 0.7;
                    bonusSetUp.ShowDialog();
                    break;
                case "SendListDataGrid":
                    MenuWin.QQSendList qqSendData = new MenuWin.QQSendList(1) ;
                    qqSendData.Owner = Application.Current.MainWindow;
                    qqSendData.Owner.Opacity = 0.7;
                    qqSendData.ShowDialog();
                    break;
                case "SendChoiceGrid":
                    MenuWin.SendPlanTestSetUp sendPlanTestSetUp = new MenuWin.SendPlanTestSetUp();
                    sendPlanTestSetUp.Owner = Application.Current.MainWindow;
                    sendPlanTestSetUp.Owner.Opacity = 0.7;
                    sendPlanTestSetUp.ShowDialog();
                    // ShowDialog blocks until the window closes, so _IsSaveEdit reflects the
                    // user's final choice here.
                    if (sendPlanTestSetUp._IsSaveEdit == true)
                    {
                        App.PlanTestProject.IsQQSendPlanTestSetUpChanged = true;
                    }
                    break;
            }
        }
        private void Menu_Button_WechatClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            string tag = button.Tag.ToString();

            switch (tag)
            {
                case "BonusSetUp":
                    MenuWin.BonusSetUp wechatbonusSetUp = new MenuWin.BonusSetUp();
                    wechatbonusSetUp.Owner = Application.Current.MainWindow;
                    wechatbonusSetUp.ShowDialog();
                    break;
                case "SendListDataGrid":
                    MenuWin.WechatSendList wechatSendData = new MenuWin.WechatSendList(1);
                    wechatSendData.Owner = Application.Current.MainWindow;
                    wechatSendData.ShowDialog();
                    break;
                case "SendChoiceGrid":
                    MenuWin.SendPlanTestSetUp sendPlanTestSetUp = new MenuWin.SendPlanTestSetUp();
                    sendPlanTestSetUp.Owner = Application.Current.MainWindow;
                    sendPlanTestSetUp.ShowDialog();
                    if (sendPlanTestSetUp._IsSaveEdit == true)
                    {
                        // The WeChat path sets the same QQ send-setup changed flag as the QQ
                        // handler does.
                        App.PlanTestProject.IsQQSendPlanTestSetUpChanged = true;
                    }
                    break;
            }
        }
    }
}
