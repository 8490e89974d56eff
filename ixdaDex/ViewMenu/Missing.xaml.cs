/*
 * A user control whose constructor loads its XAML and binds the view to the shared
 * App.MissingProject object.
 */
using System.Windows.Controls;
using kwBasemo;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// 遗漏分析
    /// </summary>
    public partial class Missing : UserControl
    {
        /// <summary>
        /// 遗漏分析
        /// </summary>
        public Missing()
        {
            InitializeComponent();
            this.DataContext = App.MissingProject;
        }
    }
}
