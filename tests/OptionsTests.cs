using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using FileManager;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>Tools > Options: folders and serial-port settings saved to CONFIG.XML through ConfigFile.</summary>
	public class OptionsTests : IDisposable
	{
		private string _dir;
		private MainForm _main;

		public OptionsTests()
		{
			File.Delete(AppUtil.ConfigFilePath);
			_dir = Ui.NewWorkDir();
			Start();
		}

		public void Dispose()
		{
			_main.Close();
			File.Delete(AppUtil.ConfigFilePath);
		}

		private void Start()
		{
			_main = new MainForm();
			_main.Show();
			Application.DoEvents();
		}

		private static object Get(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static T C<T>(Form f, string name) { return (T)Get(f, name); }

		// The port, rate, data bits, parity, stop bits and flow control shown, each marked " (off)" when disabled.
		private static string[] PortFields(Form f)
		{
			return new[] { "cboPortName", "cboTransRate", "cboDataBits", "cboParity", "cboStopBits", "cboFlowCtrl" }
				.Select(n => C<ComboBox>(f, n).Text + (C<ComboBox>(f, n).Enabled ? "" : " (off)")).ToArray();
		}

		// Opens Tools > Options; job runs on the dialog once it has loaded (a message it shows while loading, e.g. no serial
		// port, is confirmed first).
		private List<string> Options(Action<Form> job, params object[] more)
		{
			Action<Form> loaded = f =>
			{
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += delegate
				{
					if (Application.OpenForms[Application.OpenForms.Count - 1] != f) return;
					timer.Dispose();
					job(f);
				};
				timer.Start();
			};
			object[] first = PortSettings.QueryCOMPorts().Count > 0 ? new object[] { loaded } : new object[] { loaded, DialogResult.OK };
			return Ui.Answer(() => ((MenuItem)Get(_main, "mnuOptions")).PerformClick(), first.Concat(more).ToArray());
		}

		// The user's home folder, which the folder browser lists right under its top (Desktop) node.
		private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		// In the folder browser, clicks the home folder, then OK.
		private static void PickHome(Form f)
		{
			TreeView tree = f.Controls.OfType<TreeView>().First();
			tree.Nodes[0].Expand();
			tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => (string)n.GetType().GetProperty("RealPath").GetValue(n, null) == Home);
			f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
		}

		private static string Config(string path)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(AppUtil.ConfigFilePath);
			return xml.SelectSingleNode("SETTINGS/" + path).InnerText;
		}

		[Fact]
		public void OptionsShowsSettingsAndModifyPicksFolder()
		{
			FolderSettings folders = AppUtil.GetFolderSettings();
			bool ports = PortSettings.QueryCOMPorts().Count > 0;
			string[] shown = null, listed = null, port = null;
			bool applyAtStart = true, applyAfter = false;
			string picked = null;
			List<string> seen = Options(f =>
			{
				ListView list = C<ListView>(f, "listFileTypes");
				shown = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
				listed = C<ComboBox>(f, "cboPortName").Items.Cast<object>().Select(o => o.ToString()).ToArray();
				port = PortFields(f);
				applyAtStart = C<Button>(f, "btnApply").Enabled;
				list.Items[1].Selected = true;
				f.BeginInvoke((Action)(() =>
				{
					C<Button>(f, "btnModify").PerformClick();
					picked = list.Items[1].SubItems[1].Text;
					applyAfter = C<Button>(f, "btnApply").Enabled;
					C<ComboBox>(f, "cboTransRate").SelectedItem = "9600";
					C<Button>(f, "btnCancel").PerformClick();
				}));
			}, (Action<Form>)PickHome);
			Assert.Equal(new[] { folders.DA300WorkingDir, folders.CMLib, folders.BGMLib }, shown);
			Assert.Equal(PortSettings.QueryCOMPorts().Cast<string>(), listed);
			Assert.False(applyAtStart);
			Assert.Equal(Home, picked);
			Assert.True(applyAfter);
			if (ports)
				Assert.Equal(new[] { listed[0], "19200", "8", M("ID_OP_PAR_EVEN"), "1", M("ID_OP_FLOW_NONE") }, port);
			else
			{
				// No serial port: the code's message first, and the line fields disabled.
				Assert.Equal(3, seen.Count);
				Assert.All(port.Skip(1), p => Assert.EndsWith(" (off)", p));
			}
			Assert.False(File.Exists(AppUtil.ConfigFilePath));	// Cancel saved nothing
		}

		private static string M(string id) { return AppUtil.GetMessage(id); }

		[Fact]
		public void NoSerialPortShowsTheMessageAndDisablesTheLine()
		{
			// This machine's UARTs are hidden while the test runs: each ttyS node's sysfs type reads 0, no UART.
			string zero = Path.Combine(_dir, "zero");
			File.WriteAllText(zero, "0\n");
			List<string> types = Directory.GetFiles("/dev", "ttyS*").Select(d => "/sys/class/tty/" + Path.GetFileName(d) + "/type").Where(File.Exists).ToList();
			foreach (string type in types)
				Assert.Equal(0, DeviceAccessTests.Run("mount", "--bind " + zero + " " + type));
			try
			{
				Assert.Empty(PortSettings.QueryCOMPorts());
				string[] port = null;
				List<string> seen = Options(f =>
				{
					port = PortFields(f);
					C<Button>(f, "btnCancel").PerformClick();
				});
				Assert.Equal("TORNEVAN|" + M("ERR_OPTION_USB_DISCONNECT"), seen[1]);
				Assert.Equal(new[] { "", " (off)", " (off)", " (off)", " (off)", " (off)" }, port);
			}
			finally
			{
				foreach (string type in types)
					DeviceAccessTests.Run("umount", type);
			}
		}

		[Fact]
		public void OkAndApplySaveToConfigAndLastAfterRestart()
		{
			string bgm = AppUtil.GetFolderSettings().BGMLib;
			Directory.Delete(bgm);
			bool applyAfterApply = true;
			string[] applied = null;
			Options(f =>
			{
				C<ListView>(f, "listFileTypes").Items[1].Selected = true;
				f.BeginInvoke((Action)(() =>
				{
					C<Button>(f, "btnModify").PerformClick();
					C<ComboBox>(f, "cboTransRate").SelectedItem = "9600";
					C<ComboBox>(f, "cboDataBits").SelectedItem = "7";
					C<ComboBox>(f, "cboParity").SelectedItem = M("ID_OP_PAR_ODD");
					C<ComboBox>(f, "cboStopBits").SelectedItem = "2";
					C<ComboBox>(f, "cboFlowCtrl").SelectedItem = M("ID_OP_FLOW_H");
					C<Button>(f, "btnApply").PerformClick();
					applyAfterApply = C<Button>(f, "btnApply").Enabled;
					applied = new[] { "FolderSettings/CMLib", "PortSettings/TxRate", "PortSettings/DataBits", "PortSettings/Parity", "PortSettings/StopBits", "PortSettings/FlowControl" }.Select(Config).ToArray();
					C<ComboBox>(f, "cboFlowCtrl").SelectedItem = M("ID_OP_FLOW_NONE");
					C<Button>(f, "btnOK").PerformClick();
				}));
			}, (Action<Form>)PickHome);
			Assert.Equal(new[] { Home, "9600", "7", M("ID_OP_PAR_ODD"), "2", M("ID_OP_FLOW_H") }, applied);
			Assert.False(applyAfterApply);
			Assert.Equal(M("ID_OP_FLOW_NONE"), Config("PortSettings/FlowControl"));	// OK saved the last change
			Assert.True(Directory.Exists(bgm));	// the missing folder is made again

			// Cancel leaves CONFIG.XML as it was.
			byte[] before = File.ReadAllBytes(AppUtil.ConfigFilePath);
			Options(f => { C<ComboBox>(f, "cboTransRate").SelectedItem = "600"; C<Button>(f, "btnCancel").PerformClick(); });
			Assert.Equal(before, File.ReadAllBytes(AppUtil.ConfigFilePath));

			// After a restart the saved settings are in force.
			_main.Close();
			Start();
			Assert.Equal(Home, AppUtil.GetFolderSettings().CMLib);
			PortSettings port = AppUtil.GetPortSettings();
			Assert.Equal(new object[] { 9600UL, 7UL, M("ID_OP_PAR_ODD"), 2UL, M("ID_OP_FLOW_NONE") }, new object[] { port.TransmissionRate, port.DataBits, port.Parity, port.StopBits, port.FlowControl });
		}

		[Fact]
		public void PortChoicesMapToConnectValues()
		{
			// The connect call takes parity, flow control and stop bits as numbers from PortSettings.
			List<uint[]> mapped = new List<uint[]>();
			Options(f =>
			{
				for (int i = 0; i < 3; i++)
				{
					C<ComboBox>(f, "cboParity").SelectedIndex = i;
					C<ComboBox>(f, "cboFlowCtrl").SelectedIndex = i;
					C<ComboBox>(f, "cboStopBits").SelectedIndex = i % 2;
					C<Button>(f, "btnApply").PerformClick();
					PortSettings p = AppUtil.GetPortSettings();
					mapped.Add(new[] { p.GetParity_uint(), p.GetFlowControl_uint(), p.GetStopBit_uint() });
				}
				C<Button>(f, "btnCancel").PerformClick();
			});
			// Items: parity even, odd, none; flow Xon/Xoff, hardware, none; stop bits 1, 2.
			Assert.Equal(new[] { new uint[] { 2, 2, 0 }, new uint[] { 1, 1, 2 }, new uint[] { 0, 0, 0 } }, mapped);
		}
	}
}
