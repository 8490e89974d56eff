/*
 * Shows a row of toggle buttons, one per number of a single position, and reports the picked
 * numbers. Every Checked or Unchecked change raises SelectionItemsChanged. SetSelectedIndex sets
 * all the buttons at once and raises the event no more than once. The ball variant swaps in a new
 * set of buttons each time MaxNumber is assigned.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace kwControl.Controls
{
    /// <summary>
    /// 定位选号 (digits): one toggle button per number of one position, "0" to "9".
    /// SelectionItemsChanged is raised whenever the picked numbers change.
    /// </summary>
    public class LocationNumNumb : UserControl
    {
        private readonly WrapPanel _panel = new WrapPanel();
        /// <summary>
        /// While true, per-button Checked and Unchecked changes do not raise SelectionItemsChanged.
        /// </summary>
        private bool _quiet;

        public event RoutedEventHandler SelectionItemsChanged;

        public LocationNumNumb()
        {
            Content = _panel;
            SetNumbers(Enumerable.Range(0, 10).Select(n => n.ToString()));
        }

        /// <summary>
        /// The picked numbers, in order.
        /// </summary>
        public string[] GetSelectedItems()
        {
            // Order follows the panel, not the order of clicks.
            return _panel.Children.OfType<ToggleButton>().Where(b => b.IsChecked == true).Select(b => (string)b.Content).ToArray();
        }

        /// <summary>
        /// Picks only the number at index; -1 clears the position.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            // Taken before the change so one event can be raised only on a real difference. If "3"
            // is already the only pick, SetSelectedIndex(3) raises nothing.
            string[] before = GetSelectedItems();
            _quiet = true;
            var buttons = _panel.Children.OfType<ToggleButton>().ToList();
            for (int i = 0; i < buttons.Count; i++)
            {
                // An index outside the buttons, such as -1 or 10 with ten digits, unchecks every
                // button.
                buttons[i].IsChecked = i == index;
            }
            _quiet = false;
            if (!before.SequenceEqual(GetSelectedItems()))
            {
                OnSelectionItemsChanged();
            }
        }

        protected void SetNumbers(System.Collections.Generic.IEnumerable<string> numbers)
        {
            // Old buttons and their picks are dropped without raising SelectionItemsChanged.
            _panel.Children.Clear();
            foreach (string number in numbers)
            {
                var button = new ToggleButton { Content = number, MinWidth = 26, Margin = new Thickness(1) };
                button.Checked += (s, e) => OnSelectionItemsChanged();
                button.Unchecked += (s, e) => OnSelectionItemsChanged();
                _panel.Children.Add(button);
            }
        }

        private void OnSelectionItemsChanged()
        {
            if (!_quiet && SelectionItemsChanged != null)
            {
                SelectionItemsChanged(this, new RoutedEventArgs());
            }
        }
    }

    /// <summary>
    /// 定位选号 (balls): the numbers "01" to MaxNumber (11 unless set, e.g. 10 for PK10).
    /// </summary>
    public class LocationNumLott : LocationNumNumb
    {
        private int _maxNumber;

        public LocationNumLott()
        {
            // Replaces the "0" to "9" buttons built by the base constructor with "01" to "11".
            MaxNumber = 11;
        }

        public int MaxNumber
        {
            get { return _maxNumber; }
            set
            {
                _maxNumber = value;
                // For example, 10 gives "01" to "10" and 0 gives no buttons. A negative value
                // makes Enumerable.Range throw.
                SetNumbers(Enumerable.Range(1, value).Select(n => n.ToString("00")));
            }
        }
    }
}
