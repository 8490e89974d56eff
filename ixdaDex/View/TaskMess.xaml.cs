/*
 * Declares a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.View
{
    /// <summary>
    /// 站点用户信息
    /// </summary>
    public partial class TaskMessTip : UserControl
    {
        public TaskMessTip()
        {
            this.InitializeComponent();
        }
    }
}
