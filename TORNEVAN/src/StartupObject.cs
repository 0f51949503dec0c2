using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Windows.Forms;

namespace TORNEVAN
{
	/// <summary>
	/// Entry point: works from the exe's folder (FolderSettings builds every folder from the
	/// current directory), shows the splash and runs the main window.
	/// </summary>
	public class StartupObject
	{
		public static SharedMemory sharedMemory = new SharedMemory();

		[STAThread]
		static void Main()
		{
			Environment.CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);
			SplashScreen.ShowSplashScreen();
			// Mono is not safe with windows on two threads at once (text drawing and X events race), so the
			// splash shows for a while and fades out before the main window is built.
			while (SplashScreen.SplashForm == null || !SplashScreen.SplashForm.IsHandleCreated)
				Thread.Sleep(10);
			SplashScreen splash = SplashScreen.SplashForm;
			Thread.Sleep(1500);
			SplashScreen.CloseForm();
			while (!splash.IsDisposed)
				Thread.Sleep(10);
			DeviceChange.Start();
			Application.Run(new MainForm());
		}
	}

	/// <summary>
	/// Publishes the main window handle in the shared memory block "TORNEVAN".
	/// </summary>
	public class SharedMemory
	{
		private MemoryMappedFile _map = MemoryMappedFile.CreateOrOpen("TORNEVAN", 8);

		public void WriteHandle(IntPtr handle)
		{
			using (MemoryMappedViewAccessor view = _map.CreateViewAccessor())
				view.Write(0, handle.ToInt64());
		}
	}
}
