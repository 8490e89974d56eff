using kwBasemo;
using System.Windows;
using System.Windows.Controls;
using kwControl;
using kwControl.HelpWindow;
namespace ixdaDex.TitleControl
{
    public partial class SystemSet : HelpWindow
    {
        public SystemSet()
        {
            InitializeComponent();
            // Radio buttons bind straight to the shared project object, so changes apply
            // immediately with no save step.
            this.DataContext = kwBasemo.App.AppCoreProject;
            // CB_Check1 is bound to AutoUpLottery; CB_Check2, in the same group, shows and sets the opposite.
            this.CB_Check2.IsChecked = !kwBasemo.App.AppCoreProject.AutoUpLottery;
        }
    }
}
