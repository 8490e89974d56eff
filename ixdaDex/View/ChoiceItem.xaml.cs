/*
 * Code-behind for a tab control whose optional tabs depend on the current game; its DataContext is
 * the shared AppCoreProject. On first load it hides TB_Item2 unless the game group is SSC, Esaby
 * or Schedule and the game type is not QQScj. It hides TB_Item3 for the Pk, Dice and Ssq groups.
 * It also makes every tab click uncheck the CB_ChoiceSite toggle.
 */
using kwBasety.Enums;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace ixdaDex.View
{
    /// <summary>
    /// ChoiceItem.xaml 的交互逻辑
    /// </summary>
    public partial class ChoiceItem : UserControl
    {
        public ChoiceItem()
        {
            InitializeComponent();
            this.DataContext = kwBasemo.App.AppCoreProject;
            this.Loaded += ChoiceItem_Loaded;
        }

        private void ChoiceItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this setup run only once, since Loaded fires again whenever the
            // control re-enters the visual tree.
            this.Loaded -= ChoiceItem_Loaded;
            List<EGameTypeGroup> groups = new List<EGameTypeGroup>() {
                EGameTypeGroup.SSC,
                EGameTypeGroup.Esaby,
                EGameTypeGroup.Schedule
            };
            if (!groups.Contains(kwBasemo.App.AppCoreProject.GameTypeGroup)
                || kwBasemo.App.AppCoreProject.GameType.Equals(EGameType.QQScj))
            {
                TB_Item2.Visibility = Visibility.Collapsed;
            }
            groups.Clear();
            groups.Add(EGameTypeGroup.Pk);
            groups.Add(EGameTypeGroup.Dice);
            groups.Add(EGameTypeGroup.Ssq);
            
            if (groups.Contains(kwBasemo.App.AppCoreProject.GameTypeGroup))
            {
                TB_Item3.Visibility = Visibility.Collapsed;
            }
            foreach (TabItem item in TB_MainItem.Items)
            {
                // Passing true delivers the mouse-down even after the TabItem has marked it
                // handled while selecting itself.
                item.AddHandler(TabItem.MouseLeftButtonDownEvent, new RoutedEventHandler(TabItem_MouseLeftButtonDown), true);
            }
        }
        /// <summary>
        /// 点击tab关闭下拉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // The dropdown closes only when a tab is actually selected and the toggle is checked.
            if (TB_MainItem.SelectedIndex >= 0)
            {
                if (CB_ChoiceSite.IsChecked == true)
                {
                    CB_ChoiceSite.IsChecked = false;
                }
            }
        }
    }
}
