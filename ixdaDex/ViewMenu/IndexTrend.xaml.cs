/*
 * A user control whose constructor loads its XAML and binds the whole view to the shared
 * App.IndexTrendProject object.
 */
using System.Windows.Controls;
using kwBasemo;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// 指数-走势
    /// </summary>
    public partial class IndexTrend : UserControl
    {
        /// <summary>
        /// 指数-走势
        /// </summary>
        public IndexTrend()
        {
            InitializeComponent();
            this.DataContext = App.IndexTrendProject;
        }
    }
}
