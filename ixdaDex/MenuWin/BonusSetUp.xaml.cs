/*
 * Lets the user edit the project's bonus settings in a grid bound straight to the live list, and
 * throws the edits away on close unless the save button was used. On Loaded, the grid is bound and
 * each item is cloned into _bonusSetUps as a snapshot. When the window closes, that snapshot
 * replaces the live list if _isSave is still false. Button_Click sets _isSave only for the button
 * tagged "1", and then closes.
 */
using kwBasemo;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using kwControl;
using kwControl.HelpWindow;
namespace ixdaDex.MenuWin
{
    /// <summary>
    /// BonusSetUp.xaml 的交互逻辑
    /// </summary>
    public partial class BonusSetUp : HelpWindow
    {
        private bool _isSave;
        /// <summary>
        /// Holds copies of the settings as they were at load time, so the grid's direct edits to
        /// the live items can be undone.
        /// </summary>
        private List<CBonusSetUp> _bonusSetUps;
        public BonusSetUp()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(BonusSetUp_Loaded);
            this.Closing += new System.ComponentModel.CancelEventHandler(BonusSetUp_Closing);
        }
        void BonusSetUp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_isSave)
            {
                kwBasemo.App.PlanTestProject.BonusSetUps = _bonusSetUps;
            }
            // Owner is dereferenced here, so it must be set before the window is shown.
            this.Owner.Opacity = 1;
        }
        private void BonusSetUp_Loaded(object sender, RoutedEventArgs e)
        {
            this.DG_BonusSetList.ItemsSource = kwBasemo.App.PlanTestProject.BonusSetUps;
            // Each item is cloned, so editing a row does not also change the snapshot.
            _bonusSetUps = kwBasemo.App.PlanTestProject.BonusSetUps.Select(a => (CBonusSetUp)a.Clone()).ToList();
            DG_BonusSetList.LoadingRow += (sd, ea) =>
            {
                // Row headers are 1-based, so row index 0 shows "1".
                ea.Row.Header = (ea.Row.GetIndex() + 1);
            };
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (((Button)sender).Tag.ToString() == "1")
            {
                _isSave = true;
            }
            this.Close();
        }
    }
}
