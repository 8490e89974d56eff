/*
 * A help-window subclass whose constructor only loads the content declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ixdaDex.EjectWin
{
    /// <summary>
    /// Extension.xaml 的交互逻辑
    /// </summary>
    public partial class Extension : kwControl.HelpWindow.HelpWindow
    {        
        public Extension()
        {
            InitializeComponent();
        }
    }
}
