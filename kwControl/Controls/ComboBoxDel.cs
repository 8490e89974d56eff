using System.Windows;
using System.Windows.Controls;

namespace kwControl.Controls
{
    /// <summary>
    /// 可删除下拉框: each item of the drop-down has a delete button. A click raises DeleteItem with the
    /// ComboBoxItem (its DataContext is the item) as the sender; the owner removes the item.
    /// </summary>
    public class ComboBoxDel : ComboBox
    {
        public event RoutedEventHandler DeleteItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // Cleared first, so a container prepared again is not wrapped twice.
            var box = (ComboBoxItem)element;
            box.ClearValue(ContentControl.ContentTemplateProperty);
            base.PrepareContainerForItemOverride(element, item);
            // The item keeps its own look (ItemTemplate or DisplayMemberPath) inside the new template.
            box.ContentTemplate = TabControlDel.DeleteTemplate(new RoutedEventHandler(OnDelete), box.ContentTemplate, box.ContentTemplateSelector);
            box.ContentTemplateSelector = null;
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            var box = ContainerFromElement(this, (DependencyObject)sender) as ComboBoxItem;
            if (box != null && DeleteItem != null)
            {
                DeleteItem(box, new RoutedEventArgs());
            }
        }
    }
}
