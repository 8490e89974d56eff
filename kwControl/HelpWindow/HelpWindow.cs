using System.Windows;

namespace kwControl.HelpWindow
{
    /// <summary>
    /// 对话框窗口的基类
    /// </summary>
    public class HelpWindow : Window
    {
        public HelpWindow()
        {
        }

        /// <summary>
        /// Shows the window if it is hidden, restores it if minimised, and activates it.
        /// </summary>
        public void ShowActivate()
        {
            if (!IsVisible)
            {
                Show();
            }
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            Activate();
        }
    }
}
