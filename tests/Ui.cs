using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Test helpers: a working folder for the program, and answers to the modal dialogs a job opens.
	/// </summary>
	static class Ui
	{
		/// <summary>Texts of the dialogs answered so far (caption + message), newest last.</summary>
		public static readonly List<string> Seen = new List<string>();

		/// <summary>
		/// Runs action on this thread; each modal dialog it opens gets the next answer (a DialogResult,
		/// or an Action&lt;Form&gt; that fills the dialog and closes it itself). Returns the texts seen.
		/// </summary>
		public static List<string> Answer(Action action, params object[] answers)
		{
			Seen.Clear();
			Queue<object> queue = new Queue<object>(answers);
			// Forms already open (an outer dialog, when called from inside an answer) are not answered.
			HashSet<Form> done = new HashSet<Form>(OpenForms());
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in new List<Form>(OpenForms()))
				{
					if (!form.Modal || !form.Visible || done.Contains(form)) continue;
					done.Add(form);
					Seen.Add(form.Text + "|" + Message(form));
					object answer = queue.Count > 0 ? queue.Dequeue() : DialogResult.Cancel;
					if (answer is Action<Form>) ((Action<Form>)answer)(form);
					else form.DialogResult = (DialogResult)answer;
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return new List<string>(Seen);
		}

		private static IEnumerable<Form> OpenForms()
		{
			foreach (Form f in Application.OpenForms) yield return f;
		}

		// Mono's MessageBox form keeps its text in a private field.
		private static string Message(Form form)
		{
			FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return field != null ? (string)field.GetValue(form) : "";
		}

		/// <summary>A fresh working folder holding the files the program finds beside its exe.</summary>
		public static string NewWorkDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "tornevan-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			// CONFIG.XML sits beside the exe (here the test dll): each test starts from the defaults.
			File.Delete(TORNEVAN.AppUtil.ConfigFilePath);
			// Mono's file dialogs open in the last folder they used, kept here; an earlier test's folder may be gone.
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config"));
			return dir;
		}
	}
}
