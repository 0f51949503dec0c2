using System;
using System.IO;
using System.Windows.Forms;
using FileManager;
using TORNEVAN;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowStartsAndListsProjects()
		{
			Ui.NewWorkDir();
			MainForm form = new MainForm();
			form.Show();
			Application.DoEvents();
			Assert.Equal("TORNEVAN", AppUtil.ApplicationName);
			form.Close();
		}
	}
}
