/*
 * Shows a popup window described by an AppEject on a separate background STA thread with its own
 * dispatcher, so it runs apart from the main UI thread. Its Loaded event is passed on through
 * WindowOpenComplete, and closing the window shuts that thread's dispatcher down.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using kwBasety.Classs;
using kwControl.HelpWindow;
using kwControl.WebPanel;

namespace ixdaDex.ViewModel
{
    class ThreadEjectWin
    {
        internal event RoutedEventHandler WindowOpenComplete;
        private AppEject _winInfo;

        internal void ShowEjectWin(AppEject item)
        {
            _winInfo = item;
            Thread thread = new Thread(this.CreateCounterWindowThread);
            thread.IsBackground = true;
            // WPF windows need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }


        //创建窗体
        private void CreateCounterWindowThread()
        {
            var window = new HelpWindow
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Title = _winInfo.WinTitle,
                Content = new FrameSite(_winInfo.ContentUri)
            };
            // Zero width and height together mean the window opens maximized; otherwise the given
            // size is used.
            if (_winInfo.WinWidth == 0 && _winInfo.WinHeight == 0)
            {
                window.WindowState = WindowState.Maximized;
            }
            else
            {
                window.Width = _winInfo.WinWidth;
                window.Height = _winInfo.WinHeight;
            }
            window.Loaded += delegate
            {
                if (WindowOpenComplete != null)
                {
                    // Raised on the popup thread, not the main UI thread.
                    WindowOpenComplete.Invoke(null, new RoutedEventArgs());
                }
            };
            window.Closed += delegate(object s, EventArgs e)
            {
                ((Window)s).Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                ((Window)s).Content = null;
                GC.Collect();
            };
            window.Show();
            // Pumps this thread's messages until the Closed handler shuts the dispatcher down,
            // which lets the thread end.
            Dispatcher.Run();
        }

    }
}
