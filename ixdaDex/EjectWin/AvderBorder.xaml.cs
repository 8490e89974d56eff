/*
 * A control that shows an image by adding itself to the main window's root Grid, and removes
 * itself after a closing animation. StartDisImg sets the image and attaches the control. The close
 * button disables itself, then plays the "ttmpStoryboard" resource; when that ends, the control
 * detaches itself and stops the GIF. Detaching raises Unloaded, which is forwarded to
 * UnloadedCompleted, so the owner must assign that delegate before the control is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Brush = System.Windows.Media.Brush;

namespace ixdaDex.EjectWin
{
    public partial class AvderBorder
    {
        internal EventHandler UnloadedCompleted;

        public AvderBorder()
        {
            InitializeComponent();
            Unloaded += AvderBorder_Unloaded;
        }

        private void AvderBorder_Unloaded(object sender, RoutedEventArgs e)
        {
            // The delegate is invoked without a null check and with a null sender, so handlers
            // cannot tell from the arguments which control unloaded.
            UnloadedCompleted(null, new EventArgs());
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).IsEnabled = false;
            var storyboard = (System.Windows.Media.Animation.Storyboard)Resources["ttmpStoryboard"];
            // A handler is added on every click; the button is disabled first, so this button
            // cannot start the storyboard a second time.
            storyboard.Completed += storyboard_Completed;
            storyboard.Begin();
        }

        private void storyboard_Completed(object sender, EventArgs e)
        {
            ((Grid)Application.Current.MainWindow.Content).Children.Remove(this);
            BT_AdvImg.CloseGIF();
        }

        private void storyboard2_Completed(object sender, EventArgs e)
        {
            try
            {
                ((Grid)Application.Current.MainWindow.Content).Children.Remove(this);
            }
            catch (Exception)
            {
                //主窗口已经结束
            }
        }

        internal void StartDisImg()
        {
            try
            {
                BT_AdvImg.SetSource(new Uri("/kwIcon;component/Resources/viewlist.png", UriKind.Relative));
                // With an empty Tag and a null Cursor, the Hand-cursor check in
                // BT_AdvImg_MouseDown does not match, so clicking this image opens nothing.
                BT_AdvImg.Tag = "";
                BT_AdvImg.Cursor = null;

                ((Grid)Application.Current.MainWindow.Content).Children.Add(this);
            }
            catch (Exception)
            {
                // If any step above throws, the owner is still notified, so it can release the
                // control even though the control was never attached.
                UnloadedCompleted(null, new EventArgs());//销毁
                //主窗口已经结束
            }
        }

        private void BT_AdvImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only an image whose cursor is the hand cursor opens the external page.
            if (((Image)sender).Cursor == Cursors.Hand)
            {
                ExtendedFun.OpenUri("http://www.plan-site.example/");
            }
        }
    }
}
