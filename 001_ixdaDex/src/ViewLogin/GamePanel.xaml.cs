using System.Windows.Controls;

namespace ixdaDex.ViewLogin
{
    /// <summary>
    /// GamePanel.xaml 的交互逻辑
    /// </summary>
    public partial class GamePanel : UserControl
    {
        /// <summary>
        /// Loads the XAML, which currently declares no content.
        /// </summary>
        public GamePanel()
        {
            InitializeComponent();
        }
    }
}
