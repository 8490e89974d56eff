/*
 * Edits the project's send settings for plan tests, with a live preview and undo on cancel. When
 * content first renders, the window binds to the current settings object, keeps a clone of it, and
 * redraws the preview whenever the settings raise DataChangle. The preview gathers the plan test
 * items from the project's TestTemplate views and formats them as text or as an image, depending
 * on SendText. Closing without Save puts the clone back into the project; Save only sets
 * _IsSaveEdit so that Closing keeps the edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using kwBasemo;
using ixdaDex.ViewPlanTest;
using kwControl;
using kwControl.HelpWindow;
using kwCplan;

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// SendPlanTestSetUp.xaml 的交互逻辑
    /// </summary>
    public partial class SendPlanTestSetUp : HelpWindow
    {
        /// <summary>
        /// Set only by the Save button; Closing reads it to decide between keeping the edits and
        /// restoring the snapshot.
        /// </summary>
        internal bool _IsSaveEdit;

        /// <summary>
        /// Snapshot of the settings taken before any edit, used for rollback.
        /// </summary>
        private kwBasemo.SendPlanTestSetUp _oldSendPlan;

        #region UI事件

        public SendPlanTestSetUp()
        {
            InitializeComponent();
            ContentRendered += SendPlanSetUp_ContentRendered;
            Closing += SendPlanSetUp_Closing;
            Unloaded += SendPlanSetUp_Unloaded;
        }

        private void SendPlanSetUp_ContentRendered(object sender, EventArgs e)
        {
            DataContext = App.PlanTestProject.QQSendPlanTestSetUp;
            // A clone, not the bound object, is kept so that edits made through the form do not
            // reach the snapshot.
            _oldSendPlan = (kwBasemo.SendPlanTestSetUp) App.PlanTestProject.QQSendPlanTestSetUp.Clone();
            App.PlanTestProject.QQSendPlanTestSetUp.DataChangle += QQSendPlanTestSetUp_DataChangle;
            // Called directly once so the preview is filled before the first change.
            QQSendPlanTestSetUp_DataChangle(null, new EventArgs());
        }

        private void SendPlanSetUp_Closing(object sender, CancelEventArgs e)
        {
            // Cancel and the title-bar close both leave _IsSaveEdit false, so the project gets the
            // snapshot back.
            if (!_IsSaveEdit)
                App.PlanTestProject.QQSendPlanTestSetUp = _oldSendPlan;
            GC.Collect();
            // Resets the owner to fully opaque as this window goes away; this needs Owner to be
            // set.
            Owner.Opacity = 1;
        }

        private void SendPlanSetUp_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes from whichever settings object the project holds at this point.
            App.PlanTestProject.QQSendPlanTestSetUp.DataChangle -= QQSendPlanTestSetUp_DataChangle;
        }

        private void QQSendPlanTestSetUp_DataChangle(object sender, EventArgs e)
        {
            // Only entries whose Content is a TestTemplate count, and their DataContext is taken
            // as the PlanTestItem; with none, an empty list is formatted.
            var plans = new List<PlanTestItem>();
            for (int i = 0; i < App.PlanTestProject.AllPlanTestItems.Count; i++)
            {
                if (App.PlanTestProject.AllPlanTestItems[i].Content is TestTemplate)
                    plans.Add(
                        (PlanTestItem) ((TestTemplate) App.PlanTestProject.AllPlanTestItems[i].Content).DataContext);
            }

            ICplan cplan = new Cplan();
            // Only one of the two preview controls is refreshed; the other keeps what it last
            // showed.
            if (App.PlanTestProject.QQSendPlanTestSetUp.SendText)
                TB_DispalyText.Text = cplan.TestingFormatSendText(App.AppCoreProject.GameTypeGroup, plans);
            else
                IMG_Content.Source = cplan.TestingFormatSendImg(App.AppCoreProject.GameTypeGroup, plans);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _IsSaveEdit = true;
            Close();
        }

        private void Button_Click_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click_ImgBackground(object sender, RoutedEventArgs e)
        {
            IControls control = new ControlsMeth();
            // The cast requires the button's background to be a SolidColorBrush; a null result
            // means the dialog gave no colour and the background stays.
            var backColor = control.BackColorDialog((SolidColorBrush) ((Button) sender).Background);
            if (backColor != null)
            {
                ((Button) sender).Background = backColor;
            }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IControls control = new ControlsMeth();
            // Same as for the button, applied to the clicked TextBlock.
            var backColor = control.BackColorDialog((SolidColorBrush) ((TextBlock) sender).Background);
            if (backColor != null)
            {
                ((TextBlock) sender).Background = backColor;
            }
        }

        #endregion
    }
}
