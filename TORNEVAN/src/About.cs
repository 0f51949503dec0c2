using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace TORNEVAN
{
	/// <summary>
	/// Help > About: the application name and version, OK.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private Label lblName = new Label();
		private Label lblVersion = new Label();
		private Label lblCopyright = new Label();
		private Button btnOK = new Button();

		public About()
		{
			ResourceManager resources = new ResourceManager(typeof(About));
			lblName.SetBounds(16, 16, 300, 20);
			lblName.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold);
			lblName.Text = AppUtil.ApplicationName;
			lblVersion.SetBounds(16, 44, 300, 18);
			// The resource text must hold a {0} placeholder for the assembly version.
			lblVersion.Text = string.Format(resources.GetString("lblVersion.Text"), Assembly.GetExecutingAssembly().GetName().Version);
			lblCopyright.SetBounds(16, 66, 300, 18);
			lblCopyright.Text = resources.GetString("lblCopyright.Text");
			btnOK.SetBounds(231, 96, 85, 26);
			btnOK.Text = resources.GetString("btnOK.Text");
			btnOK.DialogResult = DialogResult.OK;
			this.Controls.AddRange(new Control[] { lblName, lblVersion, lblCopyright, btnOK });
			this.AcceptButton = btnOK;
			// Esc and Enter both close through the same button, so the dialog always returns OK.
			this.CancelButton = btnOK;
			this.ClientSize = new Size(330, 134);
			this.Font = new Font("MS UI Gothic", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			// The title resource takes the application name as {0}.
			this.Text = string.Format(resources.GetString("$this.Text"), AppUtil.ApplicationName);
		}
	}
}
