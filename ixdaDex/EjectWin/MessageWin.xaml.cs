/*
 * A help window that shows a notice and a clickable site link; the constructor fills both text
 * blocks, and a mouse-down on the link opens whatever address that block holds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace ixdaDex.EjectWin
{
    /// <summary>
    /// MessageWin.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWin : kwControl.HelpWindow.HelpWindow
    {        
        public MessageWin(string contentTxt, string contentUri)
        {
            InitializeComponent();

            // This must follow InitializeComponent, which creates the named text blocks.
            TB_DispalyNotice.Text = contentTxt;
            // A null or empty uri falls back to a fixed default address.
            TB_CompanySite.Text = !string.IsNullOrEmpty(contentUri)
                ? contentUri
                : "http://www.vendor.example";
        }       

        //打开页面
        private void TB_CompanySite_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ExtendedFun.OpenUri(TB_CompanySite.Text);
        }
    }
}
