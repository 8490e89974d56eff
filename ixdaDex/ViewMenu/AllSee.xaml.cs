using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using kwCosee;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// 一手信息
    /// </summary>
    public partial class AllSee : UserControl
    {
        /// <summary>
        /// 一手信息
        /// </summary>
        public AllSee()
        {
            InitializeComponent();
            // The control binds to the shared App.AllSeeProject, so every instance shows the same
            // state.
            this.DataContext = App.AllSeeProject;
        }

        /// <summary>
        /// 关闭当前分析界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_CloseNowForcast(object sender, RoutedEventArgs e)
        {
            ((ICosee)new CoseeMeth()).ClearUserForcastChart(App.AllSeeProject.NowChoiceAnalyType);
        }
        /// <summary>
        /// 关闭所有预测曲线和分析
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_CloseAllForcast(object sender, RoutedEventArgs e)
        {
            ((ICosee)new CoseeMeth()).ClearAllUserForcastChart();
        }
    }
}
