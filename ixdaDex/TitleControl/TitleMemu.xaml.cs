/*
 * Handles the title menu of the main window. The draw-data window is created once and then only
 * hidden and reshown. Test data, system settings and about are modal dialogs owned by the main
 * window. The menu also starts calculator or notepad by a MenuItem tag. After confirmation it
 * wipes the user settings and raises AgainStartEvent so the parent can reset. Other items open a
 * help site and save an image of the main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

using kwControl;
using kwCon;
using kwCpapi;

namespace ixdaDex.TitleControl
{
    /// <summary>
    /// TitleMemu.xaml 的交互逻辑
    /// </summary>
    public partial class TitleMemu : UserControl
    {
        /// <summary>
        /// 重新开始事件（清除用户输入内容）
        /// </summary>
        public event EventHandler AgainStartEvent;

        /// <summary>
        /// Null until the first click, then reused for as long as this control exists.
        /// </summary>
        private LotteyData _lotteryDataWin = null;

        public TitleMemu()
        {
            InitializeComponent();
        }
        #region 开奖数据
        /// <summary>
        /// 查看开奖数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_LotteyData(object sender, RoutedEventArgs e)
        {
            if (_lotteryDataWin == null)
            {
                _lotteryDataWin = new LotteyData();
                // Closing is cancelled and the window hidden, so this same instance, with its
                // event subscription, can be shown again on later clicks.
                _lotteryDataWin.Closing += (s, args) =>
                {
                    ((Window)s).Hide();
                    args.Cancel = true;
                };
                _lotteryDataWin.Show();
            }
            else
            {
                // The existing, possibly hidden, instance is brought back instead of a new one
                // being created.
                _lotteryDataWin.ShowActivate();
            }
        }
        /// <summary>
        /// 查看测试开奖数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_LotteyDataTest(object sender, RoutedEventArgs e)
        {
            Window lotteryTestWin = new ixdaDex.MenuWin.LotteysTest();
            // Owning the dialog by the main window keeps it above that window while it is shown
            // modally.
            lotteryTestWin.Owner = Application.Current.MainWindow;
            lotteryTestWin.ShowDialog();
        }
        #endregion

        #region 设置控件
        /// <summary>
        /// 系统设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_SystemSet(object sender, RoutedEventArgs e)
        {
            Window systemSetWin = new SystemSet();
            systemSetWin.Owner = Application.Current.MainWindow;
            systemSetWin.ShowDialog();
        }
        /// <summary>
        /// 系统工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_SystemTool(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag "0" starts the calculator and "1" starts notepad; any other tag does
                // nothing. A failed launch or a sender that is not a MenuItem ends in the empty
                // catch, with no message shown.
                switch (((MenuItem)sender).Tag.ToString())
                {
                    case "0":
                        Process.Start("calc");//计算器
                        break;
                    case "1":
                        Process.Start("NotePad");//记事本
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 清空用户输入数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_CloseUserSetting(object sender, RoutedEventArgs e)
        {
            // The prompt names the current game type's description, and a line break separates its
            // two sentences.
            string tip = string.Format("您确定要擦除[{0}]内容吗？{1}彩种将恢复到默认设置，此操作不可逆！",
            kwBasemo.App.AppCoreProject.GameType.ToDescription(),
            Environment.NewLine);
            // Only OK continues; Cancel leaves all settings as they are.
            if (kwControl.Messages.ShowBox(null, tip, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
            {
                ISetingInfo setInfoHelp = new SetingInfo();
                setInfoHelp.EmptySetting();
                //父窗口通知
                if (AgainStartEvent != null)
                {
                    // Raised after EmptySetting, with a null sender, so that listeners reset
                    // against the already emptied settings.
                    AgainStartEvent(null, new EventArgs());
                }
            }
        }
        #endregion

        #region 帮助
        /// <summary>
        /// 点击帮助按钮-打开对应站点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_Help(object sender, RoutedEventArgs e)
        {
            ExtendedFun.OpenUri("http://www.help-site.example/");
        }
        private void MenuItem_Click_About(object sender, RoutedEventArgs e)
        {
            string tip, tipUri;
            // The first DNS server is passed if the list has at least one entry, otherwise null.
            // GetAppTip fills tip and tipUri, which go straight to the About dialog.
            new elreTra.AppTip().GetAppTip(Start.DnsServer.Count >= 1 ? Start.DnsServer[0] : null, out tip, out tipUri);
            new About(tip, tipUri) { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        /// <summary>
        /// 截图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click_SaveToImg(object sender, RoutedEventArgs e)
        {
            try
            {
                ICpApi api = new CpApi();
                api.SaveFrameworkElementToImage(Application.Current.MainWindow);
            }
            catch (Exception)
            {
                // Any exception while saving the image is reported as a short tip over the main
                // window.
                Messages.ShowTip("截图失败！",Application.Current.MainWindow);
            }
        }
         #endregion
    }
}
