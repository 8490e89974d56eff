/*
 * Hosts the top banner advert in the menu and rebuilds it whenever the application project raises
 * its title-advert changed event. Each refresh closes and detaches any current TitleAdver. Then,
 * if the title advert setting exists and is enabled, it loads an image list from the configured
 * file path. When that list holds at least one item, it places a new TitleAdver in the root border
 * and starts its rotation.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.View
{
    /// <summary>
    /// 主菜单
    /// </summary>
    public partial class MenuItem : UserControl
    {
        private TitleAdver _TitleAdverPanel;//顶部banner广告控件

        public MenuItem()
        {
            this.InitializeComponent();
            this.DataContext = kwBasemo.App.AppCoreProject;
            this.Loaded += new RoutedEventHandler(MenuItem_Loaded);
        }

        void MenuItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing to the change event here ties it to the first load only, so the handler
            // is attached once.
            this.Loaded -= new RoutedEventHandler(MenuItem_Loaded);
            kwBasemo.App.AppCoreProject.AppAdverTitleUpChangedEvent += new EventHandler(AppCoreProject_AppAdverTitleUpChangedEvent);
            RefreshAdver();
        }

        /// <summary>
        /// banner上banner发生变化时
        /// </summary>
        void AppCoreProject_AppAdverTitleUpChangedEvent(object sender, EventArgs e)
        {
            RefreshAdver();
        }

        /// <summary>
        /// 刷新顶部广告
        /// </summary>
        private void RefreshAdver()
        {
            try
            {
                if (_TitleAdverPanel != null)
                {
                    // The old panel is closed before it is detached, so its rotation stops instead
                    // of running on behind the new one.
                    _TitleAdverPanel.Close();
                    this.P_ImgPlaneRoot.Child = null;
                }

                if (kwBasemo.App.AppCoreProject.AppAdverTitle != null && kwBasemo.App.AppCoreProject.AppAdverTitle.UseState)//当启用广告时
                {
                    elreTra.AdverImgList adverImgList = new elreTra.Base().GetAdverImgList(kwBasemo.App.HelpwinPathProject._AdvTitleFilePath);
                    // An empty list leaves the border with no child, so no banner is shown.
                    if (adverImgList.Count >= 1)
                    {
                        _TitleAdverPanel = new TitleAdver(this.P_ImgPlaneRoot, adverImgList);
                        this.P_ImgPlaneRoot.Child = _TitleAdverPanel;
                        _TitleAdverPanel.StartRun();
                    }
                } 
            }
            catch (Exception)
            {
            }
        }
    }
}
