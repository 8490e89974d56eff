/*
 * A window that lists the latest forecast of each plan tab, one line per plan, for the current
 * game type. The text is built when the content first renders. It is rebuilt on every
 * PlanProject.FormulaComplete while the window is visible. The subscription to that event is
 * dropped on Unloaded, and closing the window restores the owner's opacity.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using ixdaDex.ViewPlan;
using kwBasety.Classs;
using kwBasety.SSC.Enums;
using System.Linq;

namespace ixdaDex.MenuWin
{
    /// <summary>
    /// 所有方案当前投注结果
    /// </summary>
    public partial class DisAllPlan
    {
        public DisAllPlan()
        {
            InitializeComponent();
            ContentRendered += DisAllPlan_ContentRendered;
            // This is an app-wide event, so the Unloaded handler must remove this subscription or
            // the closed window keeps receiving it.
            App.PlanProject.FormulaComplete += PlanProject_FormulaComplete;
            Unloaded += DisAllPlan_Unloaded;
            Closing += DisAllPlan_Closing;
        }

        private void DisAllPlan_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Owner.Opacity = 1;
        }

        private void DisAllPlan_Unloaded(object sender, RoutedEventArgs e)
        {
            App.PlanProject.FormulaComplete -= PlanProject_FormulaComplete;
        }

        private void PlanProject_FormulaComplete(object sender, System.EventArgs e)
        {
            // Hidden windows skip the rebuild; the render handler is reused by passing null
            // arguments, which it ignores.
            if (IsVisible == true)
            {
                DisAllPlan_ContentRendered(null, null);
            }
        }

        private void DisAllPlan_ContentRendered(object sender, System.EventArgs e)
        {
            var sb = new StringBuilder();
            var gameType = App.AppCoreProject.GameType.ToDescription();
            // Each tab's content must be an ItemTemplate whose DataContext is a PlanItem,
            // otherwise the casts throw.
            foreach (TabItem planItem in App.PlanProject.AllPlanItems)
            {
                var itemTemplate = (ItemTemplate)planItem.Content;
                var nowPlan = (PlanItem)itemTemplate.DataContext;

                var forecastKind = nowPlan.IsSure ? "确定预期" : "推荐预期";
                // For example, a sure plan titled A with CodeCount 5 and PlanCycle 3 gives "<game>
                // A-确定预期-5 3期计划".
                var strText = $"{gameType} {nowPlan.TitleName}-{forecastKind}-{nowPlan.CodeCount} {(nowPlan.PlanCycle)}期计划";

                // 添加 预测期数                
                strText += "-(预计投注 " + nowPlan.NowFormulaData.Last().Index + ")";

                // Plans in the 信用三球 group join forecast values with ">>" and all others with "_";
                // values 1, 2, 3 become "1>>2>>3" or "1_2_3". Last() throws if NowFormulaData is
                // empty.
                string splitText = nowPlan.ChoiceItemGroupName.Equals(EChoiceItemList_Group.信用三球) ? ">>" : "_";
                strText += string.Join(splitText, nowPlan.NowFormulaData.Last().ForecastValue);
                sb.Append(strText + System.Environment.NewLine);
            }
            TB_AllValue.Text = sb.ToString();
        }
    }
}
