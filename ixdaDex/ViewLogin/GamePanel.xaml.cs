using System;
using System.Windows.Controls;
using kwBasety.Enums;

namespace ixdaDex.ViewLogin
{
    /// <summary>
    /// GamePanel.xaml 的交互逻辑
    /// </summary>
    public partial class GamePanel : UserControl
    {
        /// <summary>
        /// 选中彩种
        /// </summary>
        public event Action<EGameType> GameChosen;

        /// <summary>
        /// Loads the XAML and lists every game by its description.
        /// </summary>
        public GamePanel()
        {
            InitializeComponent();
            foreach (EGameType game in Enum.GetValues<EGameType>())
                LB_Game.Items.Add(new ListBoxItem { Content = game.ToDescription(), Tag = game });
        }

        private void LB_Game_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LB_Game.SelectedItem != null && GameChosen != null)
                GameChosen((EGameType)((ListBoxItem)LB_Game.SelectedItem).Tag);
        }
    }
}
