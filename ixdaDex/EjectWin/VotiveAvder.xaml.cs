/*
 * A smaller variant of the same pattern. StartDisImg attaches the control to the main window's
 * root Grid. Close_gif plays the "ttmpStoryboard" resource and removes the control when it ends.
 * The resulting Unloaded event is forwarded to UnloadedCompleted, which must already be set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ixdaDex.EjectWin
{
    public partial class VotiveAvder
    {
        internal EventHandler UnloadedCompleted;

        public VotiveAvder()
        {
            InitializeComponent();
            Unloaded += AvderBorder_Unloaded;
        }

        private void AvderBorder_Unloaded(object sender, RoutedEventArgs e)
        {
            UnloadedCompleted(null, new EventArgs());
        }

        /// <summary>
        /// 关闭IMG动画
        /// </summary>
        internal void Close_gif()
        {
            var storyboard = (System.Windows.Media.Animation.Storyboard)Resources["ttmpStoryboard"];
            // Each call subscribes to the same storyboard's Completed event again.
            storyboard.Completed += storyboard_Completed;
            storyboard.Begin();
        }

        private void storyboard_Completed(object sender, EventArgs e)
        {
            ((Grid)Application.Current.MainWindow.Content).Children.Remove(this);
        }

        internal void StartDisImg()
        {
            ((Grid)Application.Current.MainWindow.Content).Children.Add(this);
        }
    }
}
