/*
 * A user control whose constructor loads its XAML and binds the view to the shared
 * App.ColdHeatProject object.
 */
using System.Windows.Controls;
using kwBasemo;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// 冷热分析
    /// </summary>
    public partial class ColdHeat : UserControl
    {
        /// <summary>
        /// 冷热分析
        /// </summary>
        public ColdHeat()
        {
            InitializeComponent();
            this.DataContext = App.ColdHeatProject;
        }
    }
}
