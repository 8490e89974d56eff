/*
 * Startup panel that sets the chosen game model, shows an image and starts a DownData run on a
 * background thread, whose events then drive the panel. Progress text, server errors, completion
 * and an offered application update all arrive from that worker thread and are passed to the UI
 * dispatcher. Completion, or the back button, raises LoadingCompleted with true or false and this
 * panel as the control. The load button's Tag picks its action: either retry the run, or launch
 * the updater with the update address and this executable's path.
 */
using System.Collections.Generic;
using System.Windows;
using kwBasety.Enums;
using kwBasemo;
using elreTra;
using kwCon;
using kwCore;
using System.Diagnostics;
using System;
using System.Windows.Controls;
using System.Threading;


namespace ixdaDex.ViewLogin
{
    /// <summary>
    /// LoginPanel.xaml 的交互逻辑
    /// </summary>
    public partial class LoginPanel
    {
        /// <summary>
        /// Startup arguments; one specific flag in them decides the argument passed to the DownData
        /// constructor.
        /// </summary>
        public List<string> _AppStartArgs;
        EGameType _eGameType;
        /// <summary>
        /// Both paths are set by down_AppUpdate on the worker thread and read when the user clicks
        /// the update button.
        /// </summary>
        string _upAppUri;
        string _upFilePath;

        /// <summary>
        /// isCompleted is true after a finished download run and false when the user backs out.
        /// </summary>
        public delegate void LoadingCompletedEvent(bool isCompleted, UIElement control);
        public event LoadingCompletedEvent LoadingCompleted;

        public LoginPanel(List<string> appStartArgs, EGameType eGameType)
        {
            InitializeComponent();

            _AppStartArgs = appStartArgs;
            _eGameType = eGameType;

            Loaded += LoginPanel_Loaded;
        }

        void LoginPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // If the game model cannot be set, the process exits at once and no download starts.
            if (new CoreMeth().SetGameModel(_eGameType))
            {
                var img = new elreTra.Base().GetImgByte(App.HelpwinPathProject._AdvMainFilePath, str._5_LoginPanel_xaml_cs_._168);
                if (img.Key != null)
                {
                    // A failure to show the image is ignored, so loading continues without it.
                    try
                    {
                        IM_LoadImage.SetSource(img.Key);
                    }
                    catch (Exception)
                    {

                    }
                }
                new SetingInfo().GetApp();
                LoginGame();
            }
            else
                System.Environment.Exit(0);
        }

        void LoginGame()
        {
            // Puts the panel back into its waiting state; on a retry this also hides the tip panel
            // left by an earlier error.
            BT_LoadWait.Tag = str._5_LoginPanel_xaml_cs_._190;
            BT_TipPanel.Visibility = System.Windows.Visibility.Collapsed;
            BT_LoadWait.Visibility = System.Windows.Visibility.Visible;

            // The constructor gets true only when the arguments do not contain the flag string.
            var down = new DownData(!_AppStartArgs.Contains(str._5_LoginPanel_xaml_cs_._214));
            down.DownResult += new DownData.DownEvent(down_DownResult);
            down.DownCompleted += new EventHandler(down_DownCompleted);
            down.AppUpdate += new DownData.AppUpdateEvent(down_AppUpdate);
            // A background thread does not keep the process alive after the foreground threads
            // end.
            new Thread(down.StartDown) { IsBackground = true }.Start();
        }

        void down_DownResult(string tip, bool serError)
        {
            // Handlers run on the download thread, so UI changes go through the dispatcher; Invoke
            // blocks that thread until the change is done.
            Application.Current.Dispatcher.Invoke(new Action(() =>
           {
               // A server error swaps the waiting indicator for the tip panel; any other tip only
               // replaces the wait text.
               if (serError)
               {
                   BT_LoadWait.Visibility = System.Windows.Visibility.Collapsed;
                   BT_TipPanel.Visibility = System.Windows.Visibility.Visible;
                   TB_DefaultTip.Text = tip;
               }
               else
               {
                   BT_LoadWait.Tag = tip;
               }
           }));
        }

        void down_DownCompleted(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
             {
                 IM_LoadImage.CloseGIF();
                 // The animation is stopped before control is handed back to the subscriber.
                 LoadingCompleted(true, this);
             }));
        }

        void down_AppUpdate(string upAppUri, string upFilePath)
        {
            _upAppUri = upAppUri;
            _upFilePath = upFilePath;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                BT_LoadWait.Visibility = System.Windows.Visibility.Collapsed;
                // Retagging the load button makes the next click launch the updater instead of
                // retrying.
                BT_Load.Tag = str._5_LoginPanel_xaml_cs_._296;
                BT_Load.Content = str._5_LoginPanel_xaml_cs_._236;
                BT_Back.Content = str._5_LoginPanel_xaml_cs_._242;
                BT_TipPanel.Visibility = System.Windows.Visibility.Visible;
                TB_DefaultTip.Text = str._5_LoginPanel_xaml_cs_._248;
            }));
        }

        private void Button_Click_Load(object sender, RoutedEventArgs e)
        {
            // The button's Tag string selects the branch; any other Tag value does nothing.
            switch (((Button)sender).Tag.ToString())
            {
                case str._5_LoginPanel_xaml_cs_._276:
                    LoginGame();
                    break;
                case str._5_LoginPanel_xaml_cs_._296:
                    Process thisProc = Process.GetCurrentProcess();
                    // The updater receives the update address and the full path of the running
                    // executable as formatted arguments.
                    string arguments = string.Format(str._5_LoginPanel_xaml_cs_._302, _upAppUri, thisProc.MainModule.FileName);
                    Process.Start(_upFilePath, arguments);
                    break;
            }
        }

        private void Button_Click_Back(object sender, RoutedEventArgs e)
        {
            // Backing out stops the animation and reports false.
            IM_LoadImage.CloseGIF();
            LoadingCompleted(false, this);
        }
    }
}
