/*
 * Lets the user pick C11X5 items either as one unplaced set or position by position across five
 * pickers, and reports each change to listeners. The constructor's flag picks which of the two
 * panels is visible. Each mode has its own method to reset its pickers.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.ViewPlanTest.LocationTemplate
{
    public partial class C11X5 : UserControl
    {
        /// <summary>
        /// A field-like CLR event despite its handler type. The sender is a List&lt;string[]&gt; of
        /// the current selections, and the args carry no routed event.
        /// </summary>
        public event RoutedEventHandler SelectionItemChanged;

        public C11X5(bool isLocation)
        {
            InitializeComponent();

            if (isLocation)
            {
                this.P_NoLocation.Visibility = Visibility.Collapsed;
                this.P_Location.Visibility = Visibility.Visible;
            }
            else
            {
                this.P_NoLocation.Visibility = Visibility.Visible;
                this.P_Location.Visibility = Visibility.Collapsed;
            }
        }

        private void CT_NoLocation_SelectionItemsChanged(object sender, RoutedEventArgs e)
        {
            if (this.SelectionItemChanged != null)
            {
                // Unplaced mode reports a list holding exactly one array: the single picker's
                // selection.
                List<string[]> allItems = new List<string[]>() { this.CT_NoLocation.GetSelectedItems() };
                this.SelectionItemChanged(allItems, new RoutedEventArgs());
            }
        }

        private void CT_Location_SelectionItemsChanged(object sender, RoutedEventArgs e)
        {
            if (this.SelectionItemChanged != null)
            {
                // Positional mode reports five arrays in picker order, so index 0 is CT_Location1
                // and index 4 is CT_Location5.
                List<string[]> allItems = new List<string[]>();
                allItems.Add(this.CT_Location1.GetSelectedItems());
                allItems.Add(this.CT_Location2.GetSelectedItems());
                allItems.Add(this.CT_Location3.GetSelectedItems());
                allItems.Add(this.CT_Location4.GetSelectedItems());
                allItems.Add(this.CT_Location5.GetSelectedItems());
                this.SelectionItemChanged(allItems, new RoutedEventArgs());
            }
        }

        internal void EmptyNoLocationValue()
        {
            this.CT_NoLocation.SetSelectedIndex(-1);
        }

        /// <summary>
        /// Resets only the positional pickers. CT_NoLocation is reset separately by
        /// EmptyNoLocationValue.
        /// </summary>
        internal void EmptyLocationValue()
        {
            this.CT_Location1.SetSelectedIndex(-1);
            this.CT_Location2.SetSelectedIndex(-1);
            this.CT_Location3.SetSelectedIndex(-1);
            this.CT_Location4.SetSelectedIndex(-1);
            this.CT_Location5.SetSelectedIndex(-1);
        }
    }
}
