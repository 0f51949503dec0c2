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
			// Mono's text drawing (libgdiplus/Pango) is not safe on two threads at once: a race on the shared
			// default font crashes or draws boxes. The main window is built once the splash runs its message loop.
			while (SplashScreen.SplashForm == null || !SplashScreen.SplashForm.IsHandleCreated)
				Thread.Sleep(10);
			SplashScreen.SplashForm.Invoke(new MethodInvoker(delegate { }));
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
