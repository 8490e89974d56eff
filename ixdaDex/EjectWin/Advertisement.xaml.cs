/*
 * Code-behind for a help window used as an advertisement window; its constructor only loads the
 * component tree defined in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using kwControl.HelpWindow;
using kwBasemo;

namespace ixdaDex.EjectWin
{
    /// <summary>
    /// 广告窗口
    /// </summary>
    public partial class Advertisement : HelpWindow
    {
        public Advertisement()
        {
            InitializeComponent();
        }
    }
}
