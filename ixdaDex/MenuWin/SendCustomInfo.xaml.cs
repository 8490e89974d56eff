/*
 * Sends free text typed by the user to the plan project's send list, either as plain text or
 * rendered into an image, and reports the outcome in a tip. Helper buttons clear the text, paste
 * into it or copy it, and closing empties the text box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using kwBasemo;
using kwControl;
using kwControl.HelpWindow;
using kwControl.WinformPanel;
using kwCplan;

#pragma warning disable 1591

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// SendCustomInfo.xaml 的交互逻辑
    /// </summary>
    public partial class SendCustomInfo : HelpWindow
    {
        /// <summary>
        /// 窗口初始化
        /// </summary>
        public SendCustomInfo()
        {
            InitializeComponent();
            this.Closing += delegate(object sender, System.ComponentModel.CancelEventArgs e)
                {
                    TB_CustomPlanText.Text = null;
                };
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only entries marked IsSend count; with none marked, nothing is sent.
                var selectedCount = App.PlanProject.PlanBetQQSendsList.Where(c => c.IsSend).Count();
                if (selectedCount <= 0)
                    Messages.ShowTip("群消息您还未选择", this);
                else
                {
                    string strCustomPlanText = TB_CustomPlanText.Text;
                    // Only CRLF pairs are removed before the empty check, so text made only of
                    // line breaks is rejected while text of spaces alone passes.
                    if (string.IsNullOrEmpty(strCustomPlanText.Replace("\r\n", "")))
                        Messages.ShowTip("自定义投注内容不能为空", this);
                    else
                    {
                        ixdaDex.ViewModel.SendToObject send = new ViewModel.SendToObject();
                        // The handler is attached before sending, so a completion raised during
                        // SendObject is not missed.
                        send.SendCompleteResult += new System.EventHandler(onSendComplete);
                        if (true == this.RD_ImgFormat.IsChecked)
                        {
                            ICplan plan = new Cplan();
                            // In image mode the text is first rendered to a bitmap for the current
                            // game type group, and that bitmap is sent instead of the string.
                            BitmapSource textImage = plan.TestingTxtToSendImg(App.AppCoreProject.GameTypeGroup, strCustomPlanText);
                            send.SendObject(App.PlanProject.PlanBetQQSendsList, textImage, 100, 500);
                        }
                        else
                        {
                            send.SendObject(App.PlanProject.PlanBetQQSendsList, strCustomPlanText, 100, 500);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                Messages.ShowTip("自定义投注失败，错误原因：" + ex.Message, this);
            }
        }
        private void onSendComplete(object sender, EventArgs e)
        {
            // The sender's text carries the result: empty means success, and any other text means
            // failure.
            Messages.ShowTip(string.IsNullOrEmpty(sender.ToString()) ? "发送成功！" : "发送失败！", this);
        }
        private void Button_Click_Text(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag selects the action: 0 clears, 1 replaces the text with the clipboard, and 2
                // copies it. Any other tag does nothing, and a missing Tag throws into the catch.
                switch (((Button)sender).Tag.ToString())
                {
                    case "0":
                        this.TB_CustomPlanText.Text = null;
                        break;
                    case "1":
                        this.TB_CustomPlanText.Text = System.Windows.Clipboard.GetText();
                        break;
                    case "2":
                        System.Windows.Clipboard.SetDataObject(this.TB_CustomPlanText.Text); //加到剪贴板
                        Messages.ShowTip("文本复制成功！", this);
                        break;
                }
            }
            catch (Exception)
            {
                Messages.ShowTip("文本操作失败！", this);
            }
        }

        private void Button_Click_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
