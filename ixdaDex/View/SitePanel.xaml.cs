/*
 * Shows a web page in the panel only while the panel is visible. Each time it becomes visible, it
 * builds a new FrameSite for the URI stored under a fixed name in the application project's URI
 * list. It falls back to a built-in address when that entry is missing or empty, and it drops the
 * content when the panel is hidden.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.View
{
    /// <summary>
    /// 自助终端版快捷连接
    /// </summary>
    public partial class SitePanel : UserControl
    {
        public SitePanel()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(SitePanel_Loaded);
        }

        void SitePanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The data context and visibility handler are wired once, on the first load.
            this.Loaded -= new RoutedEventHandler(SitePanel_Loaded);
            this.DataContext = kwBasemo.App.AppCoreProject;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(SitePanel_IsVisibleChanged);
        }

        void SitePanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reads IsVisible, so the page is also dropped when a parent hides the panel.
            if (this.IsVisible)
            {
                kwBasety.Classs.AppUri appUri = kwBasemo.App.AppCoreProject.AppUris.FirstOrDefault(i => i.UriName == "账户充值");
                string uri = appUri != null ? appUri.Uri : "";
                // Covers both a missing entry and an entry whose Uri is empty.
                uri = string.IsNullOrEmpty(uri) ? @"http://a.bct9.com/rechargeBank.jsp" : uri;

                this.Content = new kwControl.WebPanel.FrameSite(uri);
            }
            else
            {
                this.Content = null;
            }
        }
    }
}
