using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Framework.Controls.OLBar;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>External Control (outlook item 3) against the simulated PA-DA300 of stubs/jccpm32.</summary>
	public class ExternalControlTests
	{
		/// <summary>
		/// Instance and Static so one flag set reaches both the screens' private fields and static
		/// members.
		/// </summary>
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		internal static object Get(object o, string name) { return o.GetType().GetField(name, All).GetValue(o); }

		/// <summary>
		/// Handlers get a null sender and EventArgs.Empty, so only handlers that ignore both can be
		/// driven this way.
		/// </summary>
		internal static void Click(object screen, string handler) { screen.GetType().GetMethod(handler, All).Invoke(screen, new object[] { null, EventArgs.Empty }); }

		static void Pump(int ms)
		{
			// Sleeping 10 ms between DoEvents lets WinForms timers fire while the test waits. The
			// wait lasts at least ms, not exactly ms.
			for (Stopwatch w = Stopwatch.StartNew(); w.ElapsedMilliseconds < ms; System.Threading.Thread.Sleep(10)) Application.DoEvents();
		}

		// A fresh working folder and device folder (device = null), a new project, and the External Control screen.
		internal static MainForm Open(string device, string mode = null)
		{
			// Relative paths below resolve against the current directory, which is where the
			// "Default" copy goes.
			string dir = Ui.NewWorkDir();
			Directory.CreateDirectory("Default");
			// File.Copy does not overwrite, so the current directory must not already hold these
			// template files.
			foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default")))
				File.Copy(f, Path.Combine("Default", Path.GetFileName(f)));
			// Both variables must be set before MainForm exists. A null mode removes the variable,
			// so an earlier test's mode is not inherited.
			Environment.SetEnvironmentVariable("JCCPM32_DEVICE_DIR", device ?? Path.Combine(dir, "device"));
			Environment.SetEnvironmentVariable("JCCPM32_DEVICE_MODE", mode);
			MainForm form = new MainForm();
			form.Show();
			Application.DoEvents();
			form.CreateProject("P", "PA-DA300", dir);
			Ui.Answer(() => ((OLBar)Get(form, "_outlookBar")).Select(3));
			return form;
		}

		internal static ExternalControl Screen(MainForm form) { return (ExternalControl)Get(form, "_activeForm"); }

		static ListBox LogList(MainForm form) { return (ListBox)Get(Screen(form), "lstLog"); }

		// "result/command" of each reply the CommWindow received, oldest first.
		internal static List<string> Replies()
		{
			// Each "Result : " line is paired with the line after it. A result that is the last
			// item has no partner and is skipped.
			ListBox list = (ListBox)Get(Get(AppUtil.GetCommunication(), "_commWindow"), "listBox1");
			List<string> replies = new List<string>();
			for (int i = 0; i + 1 < list.Items.Count; i++)
				if (list.Items[i].ToString().StartsWith("Result : "))
					replies.Add(list.Items[i].ToString().Substring(9) + "/" + list.Items[i + 1].ToString().Substring(13));
			return replies;
		}

		// The error log's line for a command the device could not carry out without the table numbered table.
		static string NoTable(int table) { return AppUtil.GetMessage("ID_LOG_ERROR") + ": " + string.Format(AppUtil.GetMessage("ERR_LOG_2E"), table); }

		[Fact]
		public void ScreenConnectsAndRunsTheClock()
		{
			MainForm form = Open(null);
			try
			{
				ExternalControl screen = Screen(form);
				Assert.True(AppUtil.GetCommunication().IsConnected());
				Assert.Contains("200/7", Replies());
				Assert.False(((Label)Get(screen, "lblConnecting")).Visible);
				Assert.True(((Button)Get(screen, "btnF1")).Visible);
				object clock = Get(screen, "timeDisp");
				// The first read comes after the clock has started. The 1.5 s gap means a clock
				// that updates at least once a second must have moved.
				Pump(700);
				DateTime first = (DateTime)Get(clock, "_time");
				Pump(1500);
				Assert.Equal("DIGITAL", Get(clock, "_clockType").ToString());
				Assert.True((DateTime)Get(clock, "_time") > first);
			}
			finally { Ui.Answer(form.Close, DialogResult.No); }
		}

		[Fact]
		public void KeysAndExecuteStopReachTheDeviceAndItsLog()
		{
			MainForm form = Open(null);
			try
			{
				ExternalControl screen = Screen(form);
				foreach (string handler in new[] { "btnF1_Click", "btnF2_Click", "btnF3_Click", "btnF4_Click", "btnExecute_Click", "btnStop_Click" })
					Assert.Empty(Ui.Answer(() => Click(screen, handler)));
				List<string> replies = Replies();
				// Four function keys give four "200/1" replies. Execute and Stop give the two
				// "200/2" replies.
				Assert.Equal(4, replies.FindAll(r => r == "200/1").Count);
				Assert.Equal(2, replies.FindAll(r => r == "200/2").Count);
				// Nothing was sent to the device yet: each key lacks the key table (1), the run the CM play lists (2).
				Assert.Empty(Ui.Answer(() => Click(screen, "btnLogDisp_Click")));
				// Only entries 0, 1 and 4 are checked. The count is checked separately below.
				Assert.Equal(new[] { "001 " + NoTable(2), "002 " + NoTable(1), "005 " + NoTable(1) }, new[] { 0, 1, 4 }.Select(i => LogList(form).Items[i].ToString()));
				Assert.Equal(5, LogList(form).Items.Count);

				// With its tables the device plays: no new error, and its event log records the start.
				string storage = Path.Combine(Environment.CurrentDirectory, "device", "STORAGE"), err = "", entry = "";
				// Empty files are enough for the device to count each table as present.
				foreach (string table in new[] { "KEYCONF.DA3", "CM.DA3", "BGM.DA3" }) File.WriteAllText(Path.Combine(storage, table), "");
				// The device log is emptied first, so an empty list afterwards means no new error.
				Assert.Equal(200, AppUtil.GetCommunication().ClearLog(ref err));
				foreach (string handler in new[] { "btnF1_Click", "btnExecute_Click" }) Ui.Answer(() => Click(screen, handler));
				Ui.Answer(() => Click(screen, "btnLogDisp_Click"));
				Assert.Empty(LogList(form).Items);
				Assert.Equal(200, AppUtil.GetCommunication().GetLogInformation(2, 1, ref entry, ref err));
				Assert.Equal(AppUtil.GetMessage("ID_LOG_OP_RECORD") + ": " + AppUtil.GetMessage("EVT_LOG_410000"), entry);
			}
			finally { Ui.Answer(form.Close, DialogResult.No); }
		}

		[Fact]
		public void LogIsShownClearedAndSaved()
		{
			MainForm form = Open(null);
			try
			{
				ExternalControl screen = Screen(form);
				string err = "";
				// 1 + i % 4 cycles the keys 1, 2, 3, 4. 101 entries is one more than the 100 the
				// screen reads.
				for (uint i = 0; i < 101; i++) Assert.Equal(200, AppUtil.GetCommunication().FunctionKey(1 + i % 4, ref err));
				// Show log: 101 entries on the device, the first 100 read with the progress bar
				ProgressBar bar = (ProgressBar)Get(screen, "prgLog");
				Label progress = (Label)Get(screen, "lblProgress");
				List<string> seen = new List<string>();
				// A Forms timer ticks only while messages are pumped, so it samples the bar only
				// if the log read pumps during the click.
				Timer watch = new Timer { Interval = 20 };
				watch.Tick += delegate { if (bar.Visible) seen.Add(bar.Maximum + " " + progress.Text); };
				watch.Start();
				Assert.Empty(Ui.Answer(() => Click(screen, "btnLogDisp_Click")));
				watch.Stop();
				// The bar's Maximum is the device's 101 entries, while the label counts against
				// the 100 that are read.
				Assert.Contains(seen, s => s.StartsWith("101 ( ") && s.EndsWith("/100 )"));
				Assert.False(bar.Visible);
				ListBox list = LogList(form);
				Assert.Equal(100, list.Items.Count);
				Assert.Equal("001 " + NoTable(1), list.Items[0]);
				Assert.Equal("100 " + NoTable(1), list.Items[99]);

				// Save log: header line, save time, then the list
				string file = Path.Combine(Environment.CurrentDirectory, "log.txt");
				// The dialog's private "owner" field is the FileDialog. Its name box and Save
				// button are reached through FileDialog's own private fields.
				Ui.Answer(() => Click(screen, "btnSaveLog_Click"), (Action<Form>)(dialog =>
				{
					object owner = Get(dialog, "owner");
					((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(owner)).Text = file;
					((Button)typeof(FileDialog).GetField("openSaveButton", All).GetValue(owner)).PerformClick();
				}));
				string[] lines = File.ReadAllLines(file, Encoding.Default);
				// 102 lines are the header, the save time and the 100 entries.
				Assert.Equal(102, lines.Length);
				Assert.Equal(AppUtil.GetMessage("ID_EX_DATE_TIME"), lines[0]);
				DateTime saved;
				Assert.True(DateTime.TryParse(lines[1], out saved));
				Assert.Equal("100 " + NoTable(1), lines[101]);

				// Clear log: Cancel on the prompt keeps everything, OK empties the device log and the list
				Pump(100);
				List<string> asked = Ui.Answer(() => Click(screen, "btnClrLog_Click"), DialogResult.Cancel);
				// Answers come back as "caption|text".
				Assert.Equal(AppUtil.ApplicationName + "|" + AppUtil.GetMessage("MSG_CNFRM_LOG_CLR"), asked[0]);
				Assert.Equal(100, list.Items.Count);
				// Single means OK raised no further dialog.
				Assert.Single(Ui.Answer(() => Click(screen, "btnClrLog_Click"), DialogResult.OK));
				Assert.Empty(list.Items);
				Assert.Contains("200/5", Replies());
				Pump(100);
				Ui.Answer(() => Click(screen, "btnLogDisp_Click"));
				Assert.Empty(list.Items);
			}
			finally { Ui.Answer(form.Close, DialogResult.No); }
		}

		[Fact]
		public void LeavingTheScreenDisconnects()
		{
			MainForm form = Open(null);
			try
			{
				Assert.True(AppUtil.GetCommunication().IsConnected());
				Ui.Answer(() => ((OLBar)Get(form, "_outlookBar")).Select(0));
				Assert.False(AppUtil.GetCommunication().IsConnected());
				// Leaving the screen must end on the "200/8" reply.
				Assert.Equal("200/8", Replies()[Replies().Count - 1]);
			}
			finally { Ui.Answer(form.Close, DialogResult.No); }
		}

		// File > Exit ends the process (Environment.Exit), so it runs in a child: csharp starts a domain
		// based in this folder and calls ExternalControlExit.Run there.
		[Fact]
		public void ExitWhileConnectedDisconnectsFirst()
		{
			string dir = Path.Combine(Path.GetTempPath(), "jccpm32-" + Guid.NewGuid().ToString("N")), bin = AppDomain.CurrentDomain.BaseDirectory;
			// The -e script is one quoted argument, so its inner quotes are escaped as \". The
			// verbatim @ keeps backslashes in bin literal. ApplicationBase = bin makes the child
			// domain load this folder's assemblies.
			ProcessStartInfo info = new ProcessStartInfo("csharp", "-r:\"" + Path.Combine(bin, "Tests.dll") + "\" -e \"AppDomain.CreateDomain(\\\"exit\\\", null, new AppDomainSetup { ApplicationBase = @\\\"" + bin + "\\\" }).DoCallBack(Tests.ExternalControlExit.Run);\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables["JCCPM32_DEVICE_DIR"] = dir;
			// The child inherits this process's environment, so a leftover mode is removed
			// explicitly.
			info.EnvironmentVariables.Remove("JCCPM32_DEVICE_MODE");
			using (Process child = Process.Start(info))
			{
				// A hung child is killed before the assertion fails, so it does not outlive the
				// test.
				bool exited = child.WaitForExit(60000);
				if (!exited) child.Kill();
				Assert.True(exited);
				Assert.Equal(0, child.ExitCode);
				// The first part comes from Run's Write. The second comes from the ProcessExit
				// handler, which runs inside Environment.Exit after the exit path's disconnect.
				Assert.Equal("connected True|exit connected False, last replies 200/8", child.StandardOutput.ReadToEnd().Trim());
			}
		}

		[Fact]
		public void DeviceUnreachableShowsTheErrorWithoutHanging()
		{
			Stopwatch time = Stopwatch.StartNew();
			// The device folder sits under a random folder that is never created.
			MainForm form = Open(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "device"));
			try
			{
				ExternalControl screen = Screen(form);
				Assert.Equal(AppUtil.GetMessage("ID_NODEVICE"), ((Label)Get(screen, "lblConnecting")).Text);
				Assert.Equal(AppUtil.GetMessage("ID_NODEVICE"), LogList(form).Items[0]);
				Assert.False(((Button)Get(screen, "btnF1")).Visible);
				Assert.True(time.ElapsedMilliseconds < 10000);
			}
			finally { Ui.Answer(form.Close, DialogResult.No); }
		}

		[Fact]
		public void ResultCodesPermissionDeniedNotConnectedAndTimeout()
		{
			string err = "";
			MainForm form = Open(null, "deny");
			try
			{
				Assert.Equal(AppUtil.GetMessage("ID_CONNECT_DENY"), ((Label)Get(Screen(form), "lblConnecting")).Text);
				Assert.Equal(Communication.JCCP_NOT_CONNECTED, AppUtil.GetCommunication().FunctionKey(1, ref err));
				Assert.Equal(AppUtil.GetMessage("JCCP_NOT_CONNECTED"), err);
				// Environment variables are process-wide, so the next Connect in this process sees
				// "silent".
				Environment.SetEnvironmentVariable("JCCPM32_DEVICE_MODE", "silent");
				Stopwatch time = Stopwatch.StartNew();
				Assert.Equal(Communication.JCCP_FAIL, AppUtil.GetCommunication().Connect("Quarezo PA-DA300", 9600, 8, 1, 0, 0, 0, 0, ref err));
				Assert.Equal(AppUtil.GetMessage("ID_APP_TIMEOUT"), err);
				// The timeout must take between 20 and 25 s.
				Assert.InRange(time.ElapsedMilliseconds, 20000, 25000);
			}
			finally { Environment.SetEnvironmentVariable("JCCPM32_DEVICE_MODE", null); Ui.Answer(form.Close, DialogResult.No); }
		}
	}

	/// <summary>The child process of ExitWhileConnectedDisconnectsFirst: the screen, then File &gt; Exit.</summary>
	public static class ExternalControlExit
	{
		public static void Run()
		{
			MainForm form = ExternalControlTests.Open(Environment.GetEnvironmentVariable("JCCPM32_DEVICE_DIR"));
			Console.Write("connected " + AppUtil.GetCommunication().IsConnected() + "|");
			// This is registered before Exit is clicked, so it observes the state left when the
			// process ends.
			AppDomain.CurrentDomain.ProcessExit += delegate
			{
				List<string> replies = ExternalControlTests.Replies();
				Console.WriteLine("exit connected " + AppUtil.GetCommunication().IsConnected() + ", last replies " + replies[replies.Count - 1]);
			};
			ExternalControlTests.Click(form, "mnuExit_Click");
		}
	}
}
