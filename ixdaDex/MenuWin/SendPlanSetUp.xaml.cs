/*
 * A window for editing the project's automatic QQ follow-bet send settings, with a live preview.
 * On first render it binds directly to App.PlanProject.QQSendPlanBetSetUp and keeps a clone of it.
 * It redraws the preview whenever that object raises DataChangle. The save button sets _isSave
 * before closing; any other way of closing puts the clone back into the project, discarding the
 * edits. Two colour pickers change button and text-block backgrounds in place.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using kwBasemo;
using kwControl;
using kwCplan;

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// 自动发送跟单设置
    /// </summary>
    public partial class SendPlanSetUp
    {
        private ICplan _plan;
        private bool _isSave;
        private SendPlanBetSetUp _oldSendPlan;//原跟单设置 这用于缓存跟单设置

        public SendPlanSetUp()
        {
            InitializeComponent();
            ContentRendered += SendPlanSetUp_ContentRendered;
            Closing += SendPlanSetUp_Closing;
            Unloaded += SendPlanSetUp_Unloaded;
        }

        private void SendPlanSetUp_ContentRendered(object sender, EventArgs e)
        {
            _plan = new Cplan();
            // Binding to the live object means edits take effect at once; only the clone taken
            // next allows them to be undone.
            DataContext = App.PlanProject.QQSendPlanBetSetUp;

            //这用于缓存跟单设置
            _oldSendPlan = (SendPlanBetSetUp)App.PlanProject.QQSendPlanBetSetUp.Clone();
            App.PlanProject.QQSendPlanBetSetUp.DataChangle += QQSendSetUp_DataChangle;
            // Called once by hand so the preview is filled before the first change arrives.
            QQSendSetUp_DataChangle(null, new EventArgs());
        }

        private void SendPlanSetUp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_isSave)
            {
                // Replacing the reference restores the values cached on render; the edited
                // instance is simply no longer held by the project.
                App.PlanProject.QQSendPlanBetSetUp = _oldSendPlan;
            }
            GC.Collect();
            Owner.Opacity = 1;
        }

        private void SendPlanSetUp_Unloaded(object sender, RoutedEventArgs e)
        {
            App.PlanProject.QQSendPlanBetSetUp.DataChangle -= QQSendSetUp_DataChangle;
        }

        private void QQSendSetUp_DataChangle(object sender, EventArgs e)
        {
            var qqSendPlanItems = new List<kwBasety.Classs.PlanItem>();
            for (var i = 0; i < App.PlanProject.AllPlanItems.Count; i++)
            {
                // Each tab's content must be a UserControl whose DataContext is a PlanItem; only
                // plans flagged IsQQSend go into the preview.
                var planItem = (kwBasety.Classs.PlanItem)((UserControl)App.PlanProject.AllPlanItems[i].Content).DataContext;
                if (planItem.IsQQSend)
                {
                    qqSendPlanItems.Add(planItem);
                }
            }

            // SendText selects the text preview; otherwise an image is rendered, and the control
            // for the other mode keeps its previous content.
            if (App.PlanProject.QQSendPlanBetSetUp.SendText)
            {
                TB_DispalyText.Text = _plan.FormulaFormatSendText(App.AppCoreProject.GameTypeGroup, qqSendPlanItems);
            }
            else
            {
                IMG_Content.Source = _plan.FormulaFormatSendImg(App.AppCoreProject.GameTypeGroup, qqSendPlanItems);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _isSave = true;
            Close();
        }

        private void Button_Click_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click_ImgBackground(object sender, RoutedEventArgs e)
        {
            // A null result from the colour dialog leaves the background unchanged.
            var backColor = ((IControls)new ControlsMeth()).BackColorDialog(
                (SolidColorBrush)((Button)sender).Background);
            if (backColor != null)
            {
                ((Button)sender).Background = backColor;
            }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same picker flow for a text block; the cast requires the current Background to be a
            // SolidColorBrush or null.
            var backColor = ((IControls)new ControlsMeth()).BackColorDialog((SolidColorBrush)((TextBlock)sender).Background);
            if (backColor != null)
            {
                ((TextBlock)sender).Background = backColor;
            }
        }        
    }
}
