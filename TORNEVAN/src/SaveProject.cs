using System;
using System.Windows.Forms;

namespace TORNEVAN
{
	/// <summary>
	/// Save Project As dialog: the New Project dialog with the open project's folder as default,
	/// copying the active project through Project.SaveAs.
	/// </summary>
	public class SaveProject : NewProject
	{
		public SaveProject()
		{
			txtPath.Text = AppUtil.GetMainForm().RecentPath;
		}

		protected override void OnCreate(MainForm mainForm, string name, string path)
		{
			try
			{
				if (AppUtil.GetActiveProject().SaveAs(name, path))
					return;
			}
			catch (FileManager.FileException exc)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.File, exc);
			}
			MessageBox.Show(resources.GetString("ERR_SAVE_AS"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
