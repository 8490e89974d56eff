/*
 * Combines a TextBox and two RepeatButtons into an integer spinner whose Value is bound two-way by
 * default and coerced into the MinValue–MaxValue range. The buttons and the Up and Down keys
 * change Value directly, but typed text is read back only on Enter or when the box loses focus.
 * Every Value change rewrites the box's text, and a change to either bound re-runs the coercion.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace kwControl.Controls
{
    /// <summary>
    /// 数字增减框: a whole number kept between MinValue and MaxValue, typed or stepped with the arrows.
    /// </summary>
    public class TextBoxUpDown : UserControl
    {
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(int), typeof(TextBoxUpDown), new PropertyMetadata(1, OnRangeChanged));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof(int), typeof(TextBoxUpDown), new PropertyMetadata(int.MaxValue, OnRangeChanged));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int), typeof(TextBoxUpDown),
            new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        /// <summary>
        /// Starts as "1" to match Value's default, because no change callback runs for a default
        /// value.
        /// </summary>
        private readonly TextBox _text = new TextBox { Text = "1", VerticalContentAlignment = VerticalAlignment.Center };

        public TextBoxUpDown()
        {
            var up = new RepeatButton { Content = "▲", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            var down = new RepeatButton { Content = "▼", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            // A step past a bound is coerced back: with Value 9 and MaxValue 9, Value stays 9 and
            // no change callback fires.
            up.Click += (s, e) => Value++;
            down.Click += (s, e) => Value--;
            _text.LostFocus += (s, e) => ReadText();
            _text.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Up) { Value++; }
                else if (e.Key == Key.Down) { Value--; }
                else if (e.Key == Key.Enter) { ReadText(); }
            };
            // The arrow buttons are docked right, and the TextBox, added last, fills the rest of
            // the DockPanel.
            var buttons = new UniformGrid { Columns = 1, Children = { up, down } };
            DockPanel.SetDock(buttons, Dock.Right);
            Content = new DockPanel { Children = { buttons, _text } };
        }

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private void ReadText()
        {
            int value;
            if (int.TryParse(_text.Text, out value))
            {
                Value = value;
            }
            // The text is rewritten even when Value didn't change. Typing 50 with MaxValue 10 and
            // Value already 10 coerces to 10 and raises no callback, so 50 would otherwise stay on
            // show. Unparsable text is replaced the same way.
            _text.Text = Value.ToString();
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Lowering MaxValue below Value pulls Value down, which in turn updates the text.
            d.CoerceValue(ValueProperty);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TextBoxUpDown)d)._text.Text = e.NewValue.ToString();
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var box = (TextBoxUpDown)d;
            // MaxValue is applied first and MinValue second: with range 1–9, 12 becomes 9 and -3
            // becomes 1. If MinValue exceeds MaxValue, MinValue wins.
            return Math.Max(box.MinValue, Math.Min(box.MaxValue, (int)value));
        }
    }
}
