using System;
using System.Windows.Controls;

namespace kwControl.WebPanel
{
    /// <summary>
    /// 网页面板: shows the page at uri in a WebBrowser.
    /// </summary>
    public class FrameSite : UserControl
    {
        public FrameSite(string uri)
        {
            Content = new WebBrowser { Source = new Uri(uri) };
        }
    }
}
