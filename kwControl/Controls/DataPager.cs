/*
 * Pages through a range with four buttons around a "page / max" label. Setting the minimum or
 * maximum only refreshes the label and the button states. Setting SelectPage, from code or a
 * button, refreshes and then raises DataPageChangle. The setter does not clamp the page to the
 * range.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace kwControl.Controls
{
    /// <summary>
    /// 数据分页: pages MinDataPage..MaxDataPage. Setting SelectPage, in code or with the buttons, raises
    /// DataPageChangle with the page number (boxed int) as the sender.
    /// </summary>
    public class DataPager : UserControl
    {
        private readonly Button _first, _previous, _next, _last;
        private readonly TextBlock _page = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 6, 0) };
        private int _minDataPage, _maxDataPage, _selectPage;

        public event RoutedEventHandler DataPageChangle;

        public DataPager()
        {
            // The lambdas read the current values at click time, so later changes to the bounds or
            // the page take effect.
            _first = PageButton("|<", () => MinDataPage);
            _previous = PageButton("<", () => SelectPage - 1);
            _next = PageButton(">", () => SelectPage + 1);
            _last = PageButton(">|", () => MaxDataPage);
            Content = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center,
                Children = { _first, _previous, _page, _next, _last }
            };
            // With every value at 0, the label reads "0 / 0" and all four buttons start disabled.
            Refresh();
        }

        public int MinDataPage
        {
            get { return _minDataPage; }
            // Doesn't move SelectPage or raise the event, even if the page now lies outside the
            // range.
            set { _minDataPage = value; Refresh(); }
        }

        public int MaxDataPage
        {
            get { return _maxDataPage; }
            set { _maxDataPage = value; Refresh(); }
        }

        /// <summary>
        /// Every set raises DataPageChangle, also for the page on show, so the owner reloads it.
        /// </summary>
        public int SelectPage
        {
            get { return _selectPage; }
            set
            {
                _selectPage = value;
                Refresh();
                if (DataPageChangle != null)
                {
                    // Raised after Refresh, with the new page boxed as the sender. A handler
                    // therefore sees the updated buttons and casts the sender back to int.
                    DataPageChangle(value, new RoutedEventArgs());
                }
            }
        }

        private Button PageButton(string text, Func<int> page)
        {
            var button = new Button { Content = text, MinWidth = 28, Margin = new Thickness(2) };
            // Buttons are enabled only inside the range, so clicks stay within min..max; only code
            // can set a page outside it.
            button.Click += (s, e) => SelectPage = page();
            return button;
        }

        private void Refresh()
        {
            _page.Text = _selectPage + " / " + _maxDataPage;
            // Example: with min 1 and max 5, page 1 disables first and previous and enables next
            // and last; page 5 does the reverse.
            _first.IsEnabled = _previous.IsEnabled = _selectPage > _minDataPage;
            _next.IsEnabled = _last.IsEnabled = _selectPage < _maxDataPage;
        }
    }
}
