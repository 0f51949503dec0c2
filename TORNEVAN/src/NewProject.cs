using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ErrorLogger;

namespace TORNEVAN
{
	/// <summary>
	/// New project dialog: a name and a folder (the working folder by default). OK refuses an
	/// empty or existing name and creates the project through MainForm.CreateProject.
	/// </summary>
	public class NewProject : System.Windows.Forms.Form
	{
		protected ResourceManager resources;
		protected Label lblName = new Label();
		protected Label lblPath = new Label();
		protected TextBox txtName = new TextBox();
		protected TextBox txtPath = new TextBox();
		protected Button btnBrowse = new Button();
		protected Button btnOK = new Button();
		protected Button btnCancel = new Button();

		public NewProject()
		{
			resources = new ResourceManager(GetType());
			InitializeComponent();
			// The folder starts as the working folder from the folder settings, and the user may
			// change it.
			txtPath.Text = AppUtil.GetFolderSettings().DA300WorkingDir;
		}

		private void InitializeComponent()
		{
			lblName.SetBounds(12, 16, 110, 20);
			txtName.SetBounds(126, 14, 300, 20);
			txtName.MaxLength = 64;
			lblPath.SetBounds(12, 48, 110, 20);
			txtPath.SetBounds(126, 46, 300, 20);
			btnBrowse.SetBounds(432, 44, 80, 24);
			btnOK.SetBounds(336, 86, 85, 26);
			btnCancel.SetBounds(427, 86, 85, 26);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnBrowse.Click += new EventHandler(btnBrowse_Click);
			btnOK.Click += new EventHandler(btnOK_Click);
			this.Controls.AddRange(new Control[] { lblName, txtName, lblPath, txtPath, btnBrowse, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(524, 124);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Font = new Font("MS UI Gothic", 9F);
			lblName.Text = resources.GetString("lblName.Text");
			lblPath.Text = resources.GetString("lblPath.Text");
			btnBrowse.Text = resources.GetString("btnBrowse.Text");
			btnOK.Text = resources.GetString("btnOK.Text");
			btnCancel.Text = resources.GetString("btnCancel.Text");
			this.Text = resources.GetString("$this.Text");
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.SelectedPath = txtPath.Text;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				txtPath.Text = dialog.SelectedPath;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Both entries are trimmed, so an entry of spaces only counts as empty.
			string name = txtName.Text.Trim();
			string path = txtPath.Text.Trim();
			if (name.Length == 0 || path.Length == 0)
			{
				MessageBox.Show(resources.GetString("ERR_EMPTY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MainForm mainForm = AppUtil.GetMainForm();
			// When the project already exists, the dialog stays open and nothing is created.
			if (mainForm.IsExists(name, path))
				return;
			try
			{
				OnCreate(mainForm, name, path);
			}
			catch (PathTooLongException exc)
			{
				ErrorLog.Write(LogType.File, exc);
				MessageBox.Show(resources.GetString("ERR_PATH_TOO_LONG"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// btnOK has no DialogResult of its own, so the dialog closes only here, after the
			// project has been created.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The base class always creates a "PA-DA300" project; a subclass overrides this to create
		/// another kind.
		/// </summary>
		protected virtual void OnCreate(MainForm mainForm, string name, string path)
		{
			mainForm.CreateProject(name, "PA-DA300", path);
		}
	}
}
