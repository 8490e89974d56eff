/*
 * Two ListBox-derived lists and a GridSplitter, each set up entirely in code-built templates and
 * styles. ListViewGroup chooses its grouping and selection behaviour from the first item of each
 * new ItemsSource, so every item should share that item's shape. Item text and group headers both
 * pass through DescriptionConverter. ListViewNotice lays two bound texts side by side, and
 * MyGridSplitter only sets minimum sizes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace kwControl.Controls
{
    /// <summary>
    /// 分组列表: shows each item's Name (an enum, by its [Description]) under the group of its
    /// GroupItem.GroupName. Items with an IsChoice flag are multi-selected and IsChoice follows the selection.
    /// </summary>
    public class ListViewGroup : ListBox
    {
        public ListViewGroup()
        {
            // A Name that is an enum with a [Description] shows that text; any other Name shows
            // its plain ToString text.
            ItemTemplate = TextTemplate("Name");
            // In a group header the data context is the view's group, whose Name is the
            // GroupItem.GroupName value its items share.
            GroupStyle.Add(new GroupStyle { HeaderTemplate = TextTemplate("Name", FontWeights.Bold) });
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Cleared on every source change so descriptions don't pile up; because this happens
            // before the empty check, a null or empty source ends ungrouped.
            Items.GroupDescriptions.Clear();
            // Only the first item is inspected, by reflection on its runtime type; a null first
            // element ends the method as an empty source does.
            object first = newValue == null ? null : newValue.Cast<object>().FirstOrDefault();
            if (first == null)
            {
                return;
            }
            if (first.GetType().GetProperty("GroupItem") != null)
            {
                Items.GroupDescriptions.Add(new PropertyGroupDescription("GroupItem.GroupName"));
            }
            if (first.GetType().GetProperty("IsChoice") != null)
            {
                SelectionMode = SelectionMode.Multiple;
                var style = new Style(typeof(ListBoxItem));
                // The two-way binding keeps selection and data in step: clicking an item writes
                // its IsChoice, and setting IsChoice in the data selects the item.
                style.Setters.Add(new Setter(ListBoxItem.IsSelectedProperty, new Binding("IsChoice") { Mode = BindingMode.TwoWay }));
                ItemContainerStyle = style;
            }
        }

        private static DataTemplate TextTemplate(string path, FontWeight? weight = null)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            // TextBlock.Text binds one way by default, so ConvertBack is never reached.
            text.SetBinding(TextBlock.TextProperty, new Binding(path) { Converter = new DescriptionConverter() });
            text.SetValue(TextBlock.FontWeightProperty, weight ?? FontWeights.Normal);
            text.SetValue(FrameworkElement.MarginProperty, new Thickness(2));
            return new DataTemplate { VisualTree = text };
        }

        /// <summary>
        /// An enum value's [Description], else its text.
        /// </summary>
        private class DescriptionConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value is Enum)
                {
                    // The field is looked up by the value's name, so a value that isn't one
                    // declared member finds no field and falls back to plain text. Example:
                    // EChoiceIndex.零一二路 gives "012路", while 和值, which has no attribute, gives
                    // "和值".
                    var field = value.GetType().GetField(value.ToString());
                    var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                    if (description != null)
                    {
                        return description.Description;
                    }
                }
                return value == null ? string.Empty : value.ToString();
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// 公告列表: each notice as its EoticeTitleStart followed by its EoticeTitle.
    /// </summary>
    public class ListViewNotice : ListBox
    {
        public ListViewNotice()
        {
            var start = new FrameworkElementFactory(typeof(TextBlock));
            start.SetBinding(TextBlock.TextProperty, new Binding("EoticeTitleStart"));
            start.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 6, 0));
            var title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new Binding("EoticeTitle"));
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.AppendChild(start);
            panel.AppendChild(title);
            ItemTemplate = new DataTemplate { VisualTree = panel };
        }
    }

    /// <summary>
    /// 分隔条: a GridSplitter at least 5 pixels thick, so it shows without a Width or Height of its own.
    /// </summary>
    public class MyGridSplitter : GridSplitter
    {
        public MyGridSplitter()
        {
            MinWidth = 5;
            MinHeight = 5;
        }
    }
}
