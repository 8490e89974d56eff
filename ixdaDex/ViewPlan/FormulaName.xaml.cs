/*
 * Dialog that proposes, checks and returns a new formula name for a PlanItem. After the window
 * first renders, it suggests a free "公式_N" name. The confirm button stores an accepted name in
 * _FormulaName and closes the window. The caller reads _FormulaName after the window closes; it
 * stays empty when the user closes the window without confirming.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using kwBasety.Classs;
using kwControl.HelpWindow;

namespace ixdaDex.ViewPlan
{
	/// <summary>
	/// 公式名称
	/// </summary>
	public partial class FormulaName : HelpWindow
	{
		#region 属性
		internal string _FormulaName;
		private readonly PlanItem _planItemSetUp;
		#endregion

		#region 构造函数
		public FormulaName(PlanItem planItemSetUp)
		{
			InitializeComponent();
			this._FormulaName = string.Empty;
			this._planItemSetUp = planItemSetUp;

			this.ContentRendered += FormulaName_ContentRendered;

		}

		void  FormulaName_ContentRendered(object sender, System.EventArgs e)
		{
			string name;
			// FormulaItems must hold at least one item, because Last() throws on an empty
			// sequence. With a last name of "公式_7", parts[1] is "7", so index starts at 7. With a
			// last name of "abc", no number parses, so the item count is used instead.
			string[] nameParts = this._planItemSetUp.FormulaItems.Last().FormulaName.Split('_');
			int index;
			if (nameParts.Length >= 2 && int.TryParse(nameParts[1], out index))
			{

			}
			else
			{
				index = this._planItemSetUp.FormulaItems.Count;
			}
			name = string.Empty;
			// The first pass (i = 0) tests index itself, and each later pass adds one. If all
			// 10000 candidates are taken, the last one is shown anyway.
			for (int i = 0; i < 10000; i++)
			{
				if (i >= 1) index = index + 1;
				name = string.Format("公式_{0}", index);
				// A candidate is taken as in use only when an existing name matches it exactly.
				if (this._planItemSetUp.FormulaItems.FirstOrDefault(a => a.FormulaName == name) == null)
				{
					break;
				}
			}

			this.TB_Name.Text = string.Format("公式_{0}", index);
			this.TB_Name.SelectAll();
			this.TB_Name.Focus();
			// The handler is attached after the text is filled in, so the first fill does not
			// trigger it. After that, any edit clears the warning.
			this.TB_Name.TextChanged += (a, args) => { this.TB_Tip.Text = null; };
		}
		#endregion

		#region 公式名称
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Trimming first means a name made only of spaces counts as empty. Surrounding spaces
			// are never stored.
			string name = this.TB_Name.Text.Trim();
			if (string.IsNullOrEmpty(name))
			{
				this.TB_Tip.Text = "请输入公式名称";
				this.TB_Name.SelectAll();
				this.TB_Name.Focus();
				return;
			}
			// The same exact test refuses names: "公式_1" is rejected only if "公式_1" exists.
			if (this._planItemSetUp.FormulaItems.FirstOrDefault(a => a.FormulaName == name) != null)
			{
				this.TB_Tip.Text = "命名重复，请重新输入";
				this.TB_Name.SelectAll();
				this.TB_Name.Focus();
				return;
			}
			this._FormulaName = name;
			base.Close();
		}
		#endregion

		private void Button_Click_Close(object sender, RoutedEventArgs e)
		{
			// Closes the window without setting _FormulaName, so it stays empty.
			base.Close();
		}
	}
}
