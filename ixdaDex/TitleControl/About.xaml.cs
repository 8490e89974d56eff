/*
 * Shows an about dialog with a tip text and, when a link address is given, a link row whose text
 * opens that address when clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using kwControl.HelpWindow;
using kwControl;
namespace ixdaDex.TitleControl
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : HelpWindow
    {
        private string _tip;
        private string _tipUri;
        /// <summary>
        /// The values are only stored here, because the named text blocks are filled later, in
        /// Loaded.
        /// </summary>
        public About(string tip,string tipUri)
        {
            _tip = tip;
            _tipUri = tipUri;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(About_Loaded);
        }
        private void About_Loaded(object sender, RoutedEventArgs e)
        {
            this.TB_Tip.Text = _tip;
            // With a null or empty address, SP_Https keeps the visibility it has in the markup.
            if(!string.IsNullOrEmpty(_tipUri))
            {
                TB_Title.Text = "访问官方官网[按住CTRL访问]";
                TB_Http.Text = _tipUri;
                SP_Https.Visibility = Visibility.Visible;
            }
        }

        private void TB_CompanySite_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens whatever text the clicked TextBlock shows, which is the address set in
            // About_Loaded.
            ExtendedFun.OpenUri(((TextBlock)sender).Text);
        }
        private void BT_OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
