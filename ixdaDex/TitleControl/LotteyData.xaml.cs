/*
 * Shows the core project's draw data in a numbered grid and keeps it current. The constructor
 * subscribes to the project's data-changed event. On each change, the handler rebinds the grid to
 * the project's LotteryData and scrolls to the last row. The grid's ScrollViewer is looked up once
 * the content has rendered, and then the handler is called once to fill the grid.
 */
using kwBasemo;
using System;
using System.Windows;
using System.Windows.Controls;
using kwControl;
using kwControl.HelpWindow;

namespace ixdaDex.TitleControl
{
    public partial class LotteyData : HelpWindow
    {
        private ScrollViewer _scrollViewer;
        public LotteyData()
        {
            InitializeComponent();

            // The title is the game type's description with the marker "[正式]" removed.
            this.Title = string.Format("{0}-开奖信息", kwBasemo.App.AppCoreProject.GameType.ToDescription().Replace("[正式]", ""));

            this.P_DataBing.DataContext = kwBasemo.App.AppCoreProject;

            DG_LotteyData.LoadingRow += DG_LotteyData_LoadingRow;
            this.ContentRendered += LotteyData_ContentRendered;
            // The project holds this subscription, so the window stays referenced by the project
            // after it is closed or hidden.
            kwBasemo.App.AppCoreProject.LotteryDatacChangedEvent += AppCoreProject_LotteryDatacHhanged;
        }
        private void DG_LotteyData_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1);
        }
        void LotteyData_ContentRendered(object sender, EventArgs e)
        {
            // The ScrollViewer is a template part that can only be found once the template has
            // been applied. If it is not found, the grid is still filled, just never scrolled.
            object templatePart = this.DG_LotteyData.Template.FindName("DG_ScrollViewer", this.DG_LotteyData);
            if (templatePart != null && templatePart is ScrollViewer)
            {
                _scrollViewer = (ScrollViewer)templatePart;
            }
            // Called directly, with a null sender, to do the first fill.
            AppCoreProject_LotteryDatacHhanged(null, new EventArgs());
        }
        private void AppCoreProject_LotteryDatacHhanged(object sender, EventArgs e)
        {
            this.DG_LotteyData.ItemsSource = kwBasemo.App.AppCoreProject.LotteryData;
            if (_scrollViewer != null)
            {
                _scrollViewer.ScrollToEnd();
            }
        }
    }
}
