// Stands in for Windows' WM_DEVICECHANGE broadcast, which Linux does not send: a background thread reads the drive list
// (AppUtil.GetDriveList: the mounts under /media and /mnt) every second and posts the message to the main window on a change.
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DriveInfo = SourceLibrary.Com.DriveInfo;

namespace TORNEVAN
{
	public static class DeviceChange
	{
		private const int WM_DEVICECHANGE = 0x219;
		private const int DBT_DEVICEARRIVAL = 0x8000;
		private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
		private const int DBT_DEVNODES_CHANGED = 0x0007;

		/// <summary>Starts the watch; the window is AppUtil.MDIForm once MainForm is built.</summary>
		public static void Start()
		{
			Thread watch = new Thread(Watch);
			watch.IsBackground = true;
			watch.Start();
		}

		private static void Watch()
		{
			ArrayList last = AppUtil.GetDriveList();
			while (true)
			{
				Thread.Sleep(1000);
				ArrayList now = AppUtil.GetDriveList();
				if (Letters(now) == Letters(last))
					continue;
				int wParam = now.Count > last.Count ? DBT_DEVICEARRIVAL : now.Count < last.Count ? DBT_DEVICEREMOVECOMPLETE : DBT_DEVNODES_CHANGED;
				last = now;
				Form window = AppUtil.MDIForm;
				if (window == null || !window.IsHandleCreated)
					continue;
				try
				{
					window.BeginInvoke(new MethodInvoker(delegate { Post(window.Handle, wParam); }));
				}
				catch (InvalidOperationException)
				{
					// The window closed meanwhile.
				}
			}
		}

		private static string Letters(ArrayList drives)
		{
			string letters = "";
			foreach (DriveInfo drive in drives)
				letters += drive.Letter + "\n";
			return letters;
		}

		/// <summary>PostMessage: Mono's internal XplatUI.PostMessage queues it for the window's message loop.</summary>
		private static void Post(IntPtr hwnd, int wParam)
		{
			Assembly forms = typeof(Control).Assembly;
			Type msg = forms.GetType("System.Windows.Forms.Msg");
			MethodInfo post = forms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static,
				null, new Type[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
			post.Invoke(null, new object[] { hwnd, Enum.ToObject(msg, WM_DEVICECHANGE), (IntPtr)wParam, IntPtr.Zero });
		}
	}
}
