/*
 * Small shared UI helpers. A tip popup centred over an element closes itself after a timer. A
 * message box uses an owner window only when one is passed. A colour picker opens the WinForms
 * colour dialog and converts colours between WPF and System.Drawing channel by channel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace kwControl
{
    /// <summary>
    /// 提示与消息框
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Shows a short tip centred over the target; it closes by itself after two seconds.
        /// </summary>
        public static void ShowTip(string message, FrameworkElement target)
        {
            // AllowsTransparency lets the translucent background and rounded corners show. With
            // hit testing off, the tip takes no mouse input.
            var popup = new Popup
            {
                PlacementTarget = target,
                Placement = PlacementMode.Center,
                AllowsTransparency = true,
                IsHitTestVisible = false,
                Child = new Border
                {
                    Background = new SolidColorBrush(Color.FromArgb(0xDD, 0x33, 0x33, 0x33)),
                    CornerRadius = new CornerRadius(4),
                    Padding = new Thickness(12, 6, 12, 6),
                    Child = new TextBlock { Text = message, Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 }
                }
            };
            popup.IsOpen = true;
            // Each call has its own popup and timer, so several tips can be open at once. The
            // timer stops on its first tick, so each popup is closed once.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            timer.Tick += (s, e) => { timer.Stop(); popup.IsOpen = false; };
            timer.Start();
        }

        /// <summary>
        /// Message box owned by the given window (none when owner is null).
        /// </summary>
        public static MessageBoxResult ShowBox(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            // A null owner uses the overload without an owner window.
            return owner == null
                ? MessageBox.Show(message, caption, button, image)
                : MessageBox.Show(owner, message, caption, button, image);
        }
    }

    /// <summary>
    /// 控件方法
    /// </summary>
    public interface IControls
    {
        /// <summary>
        /// Lets the user pick a colour starting from current; null when cancelled.
        /// </summary>
        SolidColorBrush BackColorDialog(SolidColorBrush current);
    }

    public class ControlsMeth : IControls
    {
        public SolidColorBrush BackColorDialog(SolidColorBrush current)
        {
            // The using block disposes the WinForms dialog after it closes. FullOpen shows the
            // custom colour section at once.
            using (var dialog = new System.Windows.Forms.ColorDialog { FullOpen = true })
            {
                if (current != null)
                {
                    // A null current leaves the dialog's own starting colour.
                    dialog.Color = System.Drawing.Color.FromArgb(current.Color.A, current.Color.R, current.Color.G, current.Color.B);
                }
                // Any result other than OK returns null, so the caller keeps its colour.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
                // A new brush is built, so the brush passed in is not changed.
                return new SolidColorBrush(Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B));
            }
        }
    }
}
