/*
 * A user control whose constructor loads its XAML and binds the view to the shared
 * App.IndexSumProject object.
 */
using System.Windows.Controls;
using kwBasemo;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// 指数总计
    /// </summary>
    public partial class IndexSum : UserControl
    {
        /// <summary>
        /// 指数总计
        /// </summary>
        public IndexSum()
        {
            InitializeComponent();
            this.DataContext = App.IndexSumProject;
        }
    }
}
