/*
 * A window whose code-behind only initializes the components defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using kwBasemo;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// VipPanel.xaml 的交互逻辑
    /// </summary>
    public partial class VipPanel : Window
    {
        public VipPanel()
        {
            InitializeComponent();
        }
    }
}
