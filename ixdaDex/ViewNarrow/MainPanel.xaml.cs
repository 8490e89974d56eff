/*
 * Hosts one tab per chosen narrowing tool and opens tools on demand. The constructor hooks Loaded
 * and a static choice event on NarrowToolProject. The first Loaded fills BT_AdvImg through
 * MainHelper. Each choice either brings forward the tab whose Tag equals the enum name, or runs
 * ICore.FormatNarrowBinding, builds that tool's panel and adds it as a new selected tab. The
 * placeholder P_AvdPanel leaves GD_ChartRoot once any tab exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using static kwBasemo.App;
using kwCore;
using kwBasety.Enums;
using kwCentex.ViewNarrow.SSC.NarrowTwo;
using kwCentex.ViewNarrow.SSC.NarrowThree;
using kwCentex.ViewNarrow.SSC.NarrowFive;
using kwCentex.ViewNarrow.SSC.NarrowFour;
using kwCentex.ViewNarrow.KL10.NarrowTwo;
using kwCentex.ViewNarrow.KL10.NarrowThree;
using kwCentex.ViewNarrow.PK10.NarrowTwo;
using kwCentex.ViewNarrow.PK10.NarrowThree;
using kwCentex.ViewNarrow.PK10.NarrowFour;
using kwCentex.ViewNarrow.PK10.NarrowFive;
using kwCentex.ViewNarrow.K3.NarrowThree;
using kwCentex.ViewNarrow.C11X5.NarrowTwo;
using kwCentex.ViewNarrow.C11X5.NarrowThree;
using kwCentex.ViewNarrow.C11X5.NarrowFour;
using kwCentex.ViewNarrow.C11X5.NarrowFive;

namespace ixdaDex.ViewNarrow
{
    public partial class MainPanel : UserControl
    {
        public MainPanel()
        {
            InitializeComponent();
            this.Loaded += MainPanel_Loaded;
            // The raiser passes the chosen tool type as the sender, not itself.
            NarrowToolProject.NarrowToolChoiceItemChanged += NarrowProject_NarrowToolChoiceItemChanged;
        }

        void MainPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching before the work makes this a one-time step, because Loaded fires again
            // whenever the control re-enters a visual tree.
            this.Loaded -= MainPanel_Loaded;
            MainHelper.FirstReadMainImg(this.BT_AdvImg, "服务器维护：每天{02:00-12:10}允许访问");
        }

        private void NarrowProject_NarrowToolChoiceItemChanged(object sender, EventArgs e)
        {
            // Unboxes the sender, so a null sender or one of an unrelated type throws here before
            // any tab is touched.
            ENarrowToolType toolType = (ENarrowToolType)sender;

            TabItem tabItem = null;
            // Every item must be a TabItem with a non-null Tag, or the cast or ToString throws.
            // There is no break, but this method only adds a tab for a type that has none, so at
            // most one tab matches.
            foreach (TabItem item in this.TB_Tools.Items)
            {
                if (item.Tag.ToString().Equals(toolType.ToString()))
                {
                    tabItem = item;
                }
            }
            if (tabItem != null)
            {
                // Choosing an open tool only switches to its tab: the binding is not re-run and no
                // second panel is built.
                this.TB_Tools.SelectedItem = tabItem;
                return;
            }
            // Runs for every type not yet open, including None and any type without a panel below.
            CoreMeth coreMeth = new CoreMeth();
            (coreMeth as ICore).FormatNarrowBinding(toolType);
            UserControl userPanel = null;
            // SSC_R2 and SSC_FP2 share SSC TwoMain, and SSC_R3 and SSC_03 share SSC ThreeMain.
            // Tags are enum names, so choosing SSC_R2 then SSC_FP2 gives two tabs, each with its
            // own TwoMain.
            switch (toolType)
            {
                case ENarrowToolType.None:
                    break;
                case ENarrowToolType.SSC_R2:
                    userPanel = new kwCentex.ViewNarrow.SSC.NarrowTwo.TwoMain();
                    break;
                case ENarrowToolType.SSC_R3:
                    userPanel = new kwCentex.ViewNarrow.SSC.NarrowThree.ThreeMain();
                    break;
                case ENarrowToolType.SSC_R4:
                    userPanel = new kwCentex.ViewNarrow.SSC.NarrowFour.FourMain();
                    break;
                case ENarrowToolType.SSC_R5:
                    userPanel = new kwCentex.ViewNarrow.SSC.NarrowFive.FiveMain();
                    break;
                case ENarrowToolType.SSC_FP2:
                    userPanel = new kwCentex.ViewNarrow.SSC.NarrowTwo.TwoMain();
                    break;
                case ENarrowToolType.SSC_03:
                    userPanel = new kwCentex.ViewNarrow.SSC.NarrowThree.ThreeMain();
                    break;
                case ENarrowToolType.PK10_R2:
                    userPanel = new kwCentex.ViewNarrow.PK10.NarrowTwo.TwoMain();
                    break;
                case ENarrowToolType.PK10_R3:
                    userPanel = new kwCentex.ViewNarrow.PK10.NarrowThree.ThreeMain();
                    break;
                case ENarrowToolType.PK10_R4:
                    userPanel = new kwCentex.ViewNarrow.PK10.NarrowFour.FourMain();
                    break;
                case ENarrowToolType.PK10_R5:
                    userPanel = new kwCentex.ViewNarrow.PK10.NarrowFive.FiveMain();
                    break;
                case ENarrowToolType.C11X5_R2:
                    userPanel = new kwCentex.ViewNarrow.C11X5.NarrowTwo.TwoMain();
                    break;
                case ENarrowToolType.C11X5_R3:
                    userPanel = new kwCentex.ViewNarrow.C11X5.NarrowThree.ThreeMain();
                    break;
                case ENarrowToolType.C11X5_R4:
                    userPanel = new kwCentex.ViewNarrow.C11X5.NarrowFour.FourMain();
                    break;
                case ENarrowToolType.C11X5_R5:
                    userPanel = new kwCentex.ViewNarrow.C11X5.NarrowFive.FiveMain();
                    break;
                case ENarrowToolType.KL10_R2:
                    userPanel = new kwCentex.ViewNarrow.KL10.NarrowTwo.TwoMain();
                    break;
                case ENarrowToolType.KL10_R3:
                    userPanel = new kwCentex.ViewNarrow.KL10.NarrowThree.ThreeMain();
                    break;
                case ENarrowToolType.K3_3:
                    userPanel = new kwCentex.ViewNarrow.K3.NarrowThree.ThreeMain();
                    break;
            }
            if (userPanel != null)
            {
                this.TB_Tools.Items.Add(new TabItem()
                {
                    Content = userPanel,
                    Tag = toolType.ToString(),
                    IsSelected = true
                });
            }
            // This is also reached when None or an unlisted type built no panel. Example: None as
            // the first choice leaves Count at 0 and keeps P_AvdPanel, while a later SSC_R2 adds a
            // tab and removes it.
            if (this.TB_Tools.Items.Count >= 1)
            {
                this.GD_ChartRoot.Children.Remove(this.P_AvdPanel);
            }
        }
    }
}
