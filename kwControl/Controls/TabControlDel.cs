using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace kwControl.Controls
{
    /// <summary>
    /// 可删除选项卡: each tab header has a delete button. A click raises DeleteTabItems with the
    /// List&lt;TabItem&gt; to delete as the sender; the owner removes them from its items.
    /// </summary>
    public class TabControlDel : TabControl
    {
        private readonly DataTemplate _headerTemplate;

        public event RoutedEventHandler DeleteTabItems;

        public TabControlDel()
        {
            _headerTemplate = DeleteTemplate(new RoutedEventHandler(OnDelete));
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var tab = element as TabItem;
            if (tab != null && tab.HeaderTemplate == null)
            {
                tab.HeaderTemplate = _headerTemplate;
            }
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            var tab = ContainerFromElement(this, (DependencyObject)sender) as TabItem;
            if (tab != null && DeleteTabItems != null)
            {
                DeleteTabItems(new List<TabItem> { tab }, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// A template showing its data followed by a small "×" button wired to onDelete; inner is the
        /// template for the data itself (may be null).
        /// </summary>
        internal static DataTemplate DeleteTemplate(RoutedEventHandler onDelete, DataTemplate inner = null, DataTemplateSelector innerSelector = null)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, "×");
            button.SetValue(Control.PaddingProperty, new Thickness(3, 0, 3, 0));
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 0, 0));
            button.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.AddHandler(ButtonBase.ClickEvent, onDelete);
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            content.SetValue(ContentPresenter.ContentTemplateProperty, inner);
            content.SetValue(ContentPresenter.ContentTemplateSelectorProperty, innerSelector);
            content.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(button);
            panel.AppendChild(content);
            var template = new DataTemplate { VisualTree = panel };
            template.Seal();
            return template;
        }
    }
}
