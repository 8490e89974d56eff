/*
 * Shows either a promotional image or a set of payment details in a help window. It shows the
 * image only when the app's promotion config exists, has UseState set and yields image bytes. In
 * every other case it copies three values from the app config into the shared plan setup object
 * and binds the window to it. The image's Tag holds a link, and the cursor set at load time
 * decides whether a click opens it. Closing the window sets the owner's opacity back to 1.0.
 */
using System.Linq;
using System.Windows;

namespace ixdaDex.ViewPlan
{
	/// <summary>
	/// VotivePromises.xaml 的交互逻辑
	/// </summary>
	public partial class VotivePromises : kwControl.HelpWindow.HelpWindow
	{
		public VotivePromises()
		{
			InitializeComponent();
			this.Closing += new System.ComponentModel.CancelEventHandler(this.VotivePromises_Closing);
			// Runs after InitializeComponent, because it writes to BT_AdvImg and DataContext,
			// which only exist once the XAML is loaded.
			this.StartDisImg();
		}

		private void VotivePromises_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			base.Owner.Opacity = 1.0;
		}

		internal void StartDisImg()
		{
			// The config object and its UseState flag must both be present; if either is missing
			// or false, no image is tried.
			if (kwBasemo.App.AppCoreProject.AppAdverVovite != null && kwBasemo.App.AppCoreProject.AppAdverVovite.UseState)
			{
				// The Key holds the image bytes and the Value holds the string that becomes the
				// click target.
				System.Collections.Generic.KeyValuePair<byte[], string> imgByte = ((elreTra.IBase)new elreTra.Base()).GetImgByte(kwBasemo.App.HelpwinPathProject._VoviteFilePath, "PublicImg/AdvLoading.png");
				if (imgByte.Key != null)
				{
					this.BT_AdvImg.SetSource(imgByte.Key);
					this.BT_AdvImg.Tag = imgByte.Value;
					// The hand cursor is set only when there is a non-empty link, and
					// BT_AdvImg_MouseDown checks for this exact cursor to decide whether to open
					// anything.
					this.BT_AdvImg.Cursor = ((!string.IsNullOrEmpty(imgByte.Value)) ? System.Windows.Input.Cursors.Hand : null);
				}
				else
				{
					// If the image cannot be loaded, the window falls back to the payment view,
					// the same as when promotion is off.
					this.BindPaymentDetails();
				}
			}
			else
			{
				this.BindPaymentDetails();
			}
		}

		private void BindPaymentDetails()
		{
			// FirstOrDefault returns null when a tag is missing, and the field is then left empty.
			kwBasemo.App.PlanProject.QQSendPlanBetSetUp.AccountName =
				kwBasemo.App.AppCoreProject.AppConfig.FirstOrDefault((kwBasety.Classs.AppConfig a) => a.Tag == "zhifubaoaccountnumber")?.Value;
			kwBasemo.App.PlanProject.QQSendPlanBetSetUp.BankCardNum =
				kwBasemo.App.AppCoreProject.AppConfig.FirstOrDefault((kwBasety.Classs.AppConfig a) => a.Tag == "yhkzh")?.Value;
			kwBasemo.App.PlanProject.QQSendPlanBetSetUp.BankName =
				kwBasemo.App.AppCoreProject.AppConfig.FirstOrDefault((kwBasety.Classs.AppConfig a) => a.Tag == "yhkmc")?.Value;
			// The window binds to the shared app-wide object, not a copy, so the three values
			// written above also stay set elsewhere.
			base.DataContext = kwBasemo.App.PlanProject.QQSendPlanBetSetUp;
		}

		private void BT_AdvImg_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Controls.Image image = (System.Windows.Controls.Image)sender;
			if (image.Cursor == System.Windows.Input.Cursors.Hand)
			{
				// A null Tag is passed on as an empty string.
				ExtendedFun.OpenUri((image.Tag != null) ? image.Tag.ToString() : string.Empty);
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			base.Close();
		}
	}
}
