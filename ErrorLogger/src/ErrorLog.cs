/*
 * Records exceptions and messages as rows in an XML DataSet file under the application's startup
 * folder, and shows them to the user. Each Write call makes sure the folder and a schema-only file
 * exist, archives the file once it passes about 1 MB, then reads the whole file, appends one row
 * and writes it all back. Show calls pick a detailed ShowException dialog when the running exe is
 * a debug build and a plain MessageBox otherwise. Show never logs its input; it only writes a
 * fixed message when displaying fails. Paths, the HasLog switch and the caption name are static
 * state shared by every call.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Management;

namespace ErrorLogger
{
	public enum LogType
	{
		Information = 0,
		Error = 1,
		Warning = 2,
		/// <summary>
		/// These members take Error's value, so every switch on LogType below handles them exactly
		/// as Error, and the log file stores them as 1.
		/// </summary>
		FILE = Error,
		File = Error,
		ERR = Error,
		ERROR = Error,
		UnHandled = Error,
		LocalTORNEVAN = Error,
		/// <summary>
		/// Shares Information's value, so it is treated and stored as Information.
		/// </summary>
		DEBUG = Information
	}

	public class ErrorLog	
	{
		/// <summary>
		/// Appended with '/' to a startup path that may use '\', which is why GetErrorLogFolderPath
		/// handles mixed separators.
		/// </summary>
		private static string _errorLogFilePath = Application.StartupPath + @"/ErrorLog/ErrorLog.xml";
		/// <summary>
		/// Archived logs go here; the trailing separator lets MoveLogFile append a bare file name.
		/// </summary>
		private static string _errorLogDirPath = Application.StartupPath + @"/ErrorLog/Archival/";
		private static string _applicationName = Application.ProductName;
		private static string _drive = null;
		/// <summary>
		/// When false, both Write overloads return without touching the disk.
		/// </summary>
		private static bool _hasLog = true;

		/// <summary>
		/// Compared against the file length divided by 1024 with integer division: a file of
		/// 1,049,599 bytes gives 1024 and is kept, while 1,049,600 bytes gives 1025 and is
		/// archived.
		/// </summary>
		private const int _errorLogFileSize =	1024;	//Size in KB
		private const int _byteCount =			1024;
		private const string _seperator =		"\n";

		/// <summary>
		/// Writes an empty log holding only the schema; Write fills rows by column index, so the
		/// order of Columns.Add calls must match the indexes 0 to 10 used there.
		/// </summary>
		private static void CreateLogFile(string errorLogFilePath)
		{
			DataSet dataSetLog = new DataSet(Application.ProductName);                
			DataTable dataTableLog = new DataTable("ErrorLog");
			DataColumn dataColumnErrorType = new DataColumn("ErrorType", Type.GetType("System.String"));
			DataColumn dataColumnErrorLogType = new DataColumn("ErrorLogType", Type.GetType("System.Int32"));
			DataColumn dataColumnErrorDescription = new DataColumn("ErrorDescription", Type.GetType("System.String"));
			DataColumn dataColumnErrorDescriptionDetails = new DataColumn("ErrorDescriptionDetails", Type.GetType("System.String"));
			DataColumn dataColumnErrorSource = new DataColumn("ErrorSource", Type.GetType("System.String"));            
			DataColumn dataColumnErrorStackTrace = new DataColumn("ErrorStackTrace", Type.GetType("System.String"));          
			DataColumn dataColumnErrorCausedByMethod = new DataColumn("ErrorCausedByMethod", Type.GetType("System.String"));
			DataColumn dataColumnHelpLink = new DataColumn("HelpLink", Type.GetType("System.String"));
			DataColumn dataColumnErrorDateTime = new DataColumn("ErrorDateTime", Type.GetType("System.DateTime"));            
			DataColumn dataColumnErrorMachine = new DataColumn("ErrorMachine", Type.GetType("System.String"));
			DataColumn dataColumnErrorUserName = new DataColumn("ErrorUserName", Type.GetType("System.String"));

			dataTableLog.Columns.Add(dataColumnErrorType);
			dataTableLog.Columns.Add(dataColumnErrorLogType);
			dataTableLog.Columns.Add(dataColumnErrorDescription);
			dataTableLog.Columns.Add(dataColumnErrorDescriptionDetails);
			dataTableLog.Columns.Add(dataColumnErrorSource);
			dataTableLog.Columns.Add(dataColumnErrorStackTrace);
			dataTableLog.Columns.Add(dataColumnErrorCausedByMethod);
			dataTableLog.Columns.Add(dataColumnHelpLink);
			dataTableLog.Columns.Add(dataColumnErrorDateTime);
			dataTableLog.Columns.Add(dataColumnErrorMachine);
			dataTableLog.Columns.Add(dataColumnErrorUserName);

			dataSetLog.Tables.Add(dataTableLog);

			// Embedding the schema lets a later ReadXml recover the table and column types even
			// when the file has no rows.
			dataSetLog.WriteXml(errorLogFilePath, XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Moves the current log into the archive folder under a time-stamped name and starts a new
		/// empty log in its place.
		/// </summary>
		private static void MoveLogFile()
		{
			if (Directory.Exists(_errorLogDirPath) == false)
			{
				Directory.CreateDirectory(_errorLogDirPath);
			}
			if (File.Exists(_errorLogFilePath))
			{
				string year, month, day, hour, minute, second, millisec;
				
				// Takes the last two digits of the four-digit year.
				year = DateTime.Now.Year.ToString().Substring(2, 2);
				month = DateTime.Now.Month.ToString();
				day = DateTime.Now.Day.ToString();
				hour = DateTime.Now.Hour.ToString();
				minute = DateTime.Now.Minute.ToString();
				second = DateTime.Now.Second.ToString();
				millisec = DateTime.Now.Millisecond.ToString();

				if (month.Length < 2) { month = month.Insert(0, "0"); }
				if (day.Length < 2) { day = day.Insert(0, "0"); }
				if (hour.Length < 2) { hour = hour.Insert(0, "0"); }
				if (minute.Length < 2) { minute = minute.Insert(0, "0"); }
				if (second.Length < 2) { second = second.Insert(0, "0"); }
				// Pads only to two digits, so 5 ms becomes "05" while 123 ms stays "123" and the
				// name length varies.
				if (millisec.Length < 2) { millisec = millisec.Insert(0, "0"); }

				string fileName = "ErrorLog" + year + month + day + hour + minute + second + millisec + ".xml";
				string path = _errorLogDirPath + fileName;

				// Any exception here, such as a name that already exists, reaches the catch in
				// Write and that entry is dropped.
				File.Move(_errorLogFilePath, path);

				if (File.Exists(_errorLogFilePath) == false)
				{
					// Recreating the file right away lets Write's following ReadXml find the
					// schema.
					CreateLogFile(_errorLogFilePath);
				}
			}
		}

		/// <summary>
		/// Appends one row built from an exception; every failure along the way is swallowed, so
		/// logging never throws to the caller.
		/// </summary>
		public static void Write(LogType errorLogType, Exception targetException)
		{
			try
			{
				if (HasLog)
				{
					string folderPath = "";

					folderPath = GetErrorLogFolderPath();
				
					if (Directory.Exists(folderPath) == false)
					{
						Directory.CreateDirectory(folderPath);
					}
				
					if (File.Exists(_errorLogFilePath) == false)
					{
						CreateLogFile(_errorLogFilePath);
					}

					FileInfo fileInfo = new FileInfo(_errorLogFilePath);
					// Whole kilobytes, rounded down, to compare with _errorLogFileSize.
					long size = (long)fileInfo.Length / 1024;

					if (size > _errorLogFileSize)
					{
						MoveLogFile();
					}

					DataSet dataSetLog = new DataSet();
					// The whole file is loaded and rewritten for every entry, so the cost of one
					// Write grows with the file until it is archived.
					dataSetLog.ReadXml(_errorLogFilePath);

					DataRow dataRowLog = dataSetLog.Tables[0].NewRow();

					// Indexes follow the column order set in CreateLogFile.
					dataRowLog[0] = targetException.GetType().ToString();
					dataRowLog[1] = errorLogType;
					dataRowLog[2] = targetException.Message;
					// The innermost exception's full text, including its own stack trace.
					dataRowLog[3] = targetException.GetBaseException().ToString();
					dataRowLog[4] = targetException.Source;
					dataRowLog[5] = targetException.StackTrace;
					dataRowLog[6] = targetException.TargetSite;
					dataRowLog[7] = targetException.HelpLink;
					// Stored as text and converted back into the DateTime column.
					dataRowLog[8] = DateTime.Now.ToString();
					dataRowLog[9] = Environment.MachineName;
					dataRowLog[10] = Environment.UserName;

					dataSetLog.Tables[0].Rows.Add(dataRowLog);
					dataSetLog.AcceptChanges();
					dataSetLog.WriteXml(_errorLogFilePath, XmlWriteMode.WriteSchema);	
				}
			}
			catch 
			{ 
				//To provide code readability
			}
		}

		/// <summary>
		/// Same steps as the exception overload, but only the message, type and context columns
		/// carry data; the exception columns get empty strings.
		/// </summary>
		public static void Write(LogType errorLogType, string msgException)
		{
			try
			{
				if (HasLog)
				{
					string folderPath = "";

					folderPath = GetErrorLogFolderPath();

					if (Directory.Exists(folderPath) == false)
					{
						Directory.CreateDirectory(folderPath);
					}
				
					
					if (File.Exists(_errorLogFilePath) == false)
					{
						CreateLogFile(_errorLogFilePath);
					}

					FileInfo fileInfo = new FileInfo(_errorLogFilePath);
					long size = (long)fileInfo.Length / 1024;

					if (size > _errorLogFileSize)
					{
						MoveLogFile();
					}

					DataSet dataSetLog = new DataSet();
					dataSetLog.ReadXml(_errorLogFilePath);

					DataRow dataRowLog = dataSetLog.Tables[0].NewRow();

					dataRowLog[0] = "";
					dataRowLog[1] = errorLogType;
					dataRowLog[2] = msgException;
					dataRowLog[3] = "";
					dataRowLog[4] = "";
					dataRowLog[5] = "";
					dataRowLog[6] = "";
					dataRowLog[7] = "";
					dataRowLog[8] = DateTime.Now.ToString();
					dataRowLog[9] = Environment.MachineName;
					dataRowLog[10] = Environment.UserName;

					dataSetLog.Tables[0].Rows.Add(dataRowLog);
					dataSetLog.AcceptChanges();
					dataSetLog.WriteXml(_errorLogFilePath, XmlWriteMode.WriteSchema);	
				}
			}
			catch 
			{ 
				//To provide code readability
			}
		}

		/// <summary>
		/// A debug build gets the detail dialog with Message, type, base exception and stack trace;
		/// other builds get a message box showing only Message.
		/// </summary>
		public static void Show(LogType errorLogType, Exception targetException)
		{
			try
			{
				if (IsAssemblyDebugBuild() == true)
				{
					ShowException objShowException = new ShowException(targetException);
					SetLogType(errorLogType, objShowException);
					objShowException.ShowDialog();
				}
				else
				{
					ShowDialog(errorLogType, targetException);
				} 
			}
			catch
			{
				// The only place Show writes to the log, and it records the fixed text rather than
				// the exception.
				Write(LogType.Error, "Failed to show message details.");
			}
		}

		public static void Show(LogType errorLogType, Exception targetException, string message)
		{
			try
			{
				// Wrapping makes the caller's message the displayed text while the original
				// exception becomes InnerException, which the detail dialog reaches through
				// GetBaseException.
				ErrorLogException exception = new ErrorLogException(message, targetException);
				
				if (IsAssemblyDebugBuild() == true)
				{
					ShowException objShowException = new ShowException(exception);
					SetLogType(errorLogType, objShowException);
					objShowException.ShowDialog();
				}
				else
				{
					ShowDialog(errorLogType, exception);
				}
			}
			catch
			{
				Write(LogType.Error, "Failed to show message details.");
			}
		}
		
		/// <summary>
		/// Same as the first overload, but the dialog or message box is owned by parent.
		/// </summary>
		public static void Show(LogType errorLogType, Exception targetException, Form parent)
		{
			try
			{
				if (IsAssemblyDebugBuild() == true)
				{
					ShowException objShowException = new ShowException(targetException, parent);
					SetLogType(errorLogType, objShowException);
					objShowException.ShowDialog();
				}
				else
				{
					ShowDialog(errorLogType, targetException, parent);
				} 
			}
			catch
			{
				Write(LogType.Error, "Failed to show message details.");
			}
		}

		public static void Show(LogType errorLogType, Exception targetException, string message, Form parent)
		{
			try
			{
				ErrorLogException exception = new ErrorLogException(message, targetException);
				
				if (IsAssemblyDebugBuild() == true)
				{
					ShowException objShowException = new ShowException(exception, parent);
					SetLogType(errorLogType, objShowException);
					objShowException.ShowDialog();
				}
				else
				{
					ShowDialog(errorLogType, exception, parent);
				}
			}
			catch
			{
				Write(LogType.Error, "Failed to show message details.");
			}
		}

		public static void Show(LogType errorLogType, string message)
		{
			try
			{
				// A message without an exception is wrapped so the same dialog code can display
				// it.
				ErrorLogException exception = new ErrorLogException(message);

				if (IsAssemblyDebugBuild() == true)
				{
					ShowException objShowException = new ShowException(exception);
					SetLogType(errorLogType, objShowException);
					objShowException.ShowDialog();
				}
				else
				{
					ShowDialog(errorLogType, exception);
				}
			}
			catch
			{
				Write(LogType.Error, "Failed to show message details.");
			}
		}

		/// <summary>
		/// Sets the dialog icon from the "ErrorLogger.Images" resources of this assembly; values
		/// other than 0, 1 and 2 leave the form's default icon.
		/// </summary>
		private static void SetLogType(LogType errorLogType, ShowException objShowException)
		{
			System.Drawing.Icon icon;
			System.Resources.ResourceManager rmImages = new System.Resources.ResourceManager("ErrorLogger.Images", System.Reflection.Assembly.GetExecutingAssembly());
			switch (errorLogType)
			{
				case LogType.Information:
					icon = (System.Drawing.Icon)rmImages.GetObject("Information");
					objShowException.Icon = icon;
					break;
				case LogType.Error:
					icon = (System.Drawing.Icon)rmImages.GetObject("Error");
					objShowException.Icon = icon;
					break;
				case LogType.Warning:
					icon = (System.Drawing.Icon)rmImages.GetObject("Warning");
					objShowException.Icon = icon;
					break;
			}
		}
			
		/// <summary>
		/// Values other than 0, 1 and 2 show nothing; ApplicationName supplies the caption.
		/// </summary>
		private static void ShowDialog(LogType errorLogType, Exception targetException)
		{
			switch (errorLogType)
			{
				case LogType.Information:
					MessageBox.Show(targetException.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case LogType.Error:
					MessageBox.Show(targetException.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				case LogType.Warning:
					MessageBox.Show(targetException.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
			}
		}

		private static void ShowDialog(LogType errorLogType, Exception targetException, Form parent)
		{
			switch (errorLogType)
			{
				case LogType.Information:
					MessageBox.Show(parent, targetException.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case LogType.Error:
					MessageBox.Show(parent, targetException.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				case LogType.Warning:
					MessageBox.Show(parent, targetException.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
			}
		}
		
		/// <summary>
		/// Derives the log folder from _errorLogFilePath; each check overwrites the previous
		/// result, so the mixed-separator case wins. Example: "C:\App/ErrorLog/ErrorLog.xml" splits
		/// into "C:", "App", "ErrorLog", "ErrorLog.xml" and rebuilds as "C:\App\ErrorLog\".
		/// </summary>
		private static string GetErrorLogFolderPath()
		{
			string folderPath = "";
			string[] splitErrorLogFilePath = null;

			// A separator at index 0 or none at all leaves folderPath empty.
			if (_errorLogFilePath.LastIndexOf('\\') > 0)
			{
				folderPath = _errorLogFilePath.Substring(0, _errorLogFilePath.LastIndexOf('\\'));
			}

			if (_errorLogFilePath.LastIndexOf('/') > 0)
			{
				folderPath = _errorLogFilePath.Substring(0, _errorLogFilePath.LastIndexOf('/'));
			}

			if ((_errorLogFilePath.LastIndexOf('\\') > 0) && (_errorLogFilePath.LastIndexOf('/') > 0))
			{
				char[] splitChar = {'\\', '/'};
				splitErrorLogFilePath = _errorLogFilePath.Split(splitChar);
				
				string tempFolderPath = "";

				// Stops before the last element, dropping the file name; the result ends with '\'.
				for (int ctr = 0; ctr < (splitErrorLogFilePath.Length - 1); ctr++)
				{
					tempFolderPath = tempFolderPath + splitErrorLogFilePath[ctr] + '\\';
				}

				folderPath = tempFolderPath;
			}
			
			return folderPath;
		}
		
		/// <summary>
		/// The exe name is combined with the application's startup folder, so the current
		/// directory does not matter.
		/// </summary>
		private static bool IsAssemblyDebugBuild()
		{
			// Returns the IsJITTrackingEnabled flag of the exe's DebuggableAttribute, or false
			// when the attribute is absent; if no exe with the process name sits in the startup
			// folder, LoadFile throws and the calling Show falls back to its catch.
			bool isBuildDebugBuild = false;

			// Get the process of this application.
			System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
			
			// Make assembly path from the process name.
			string assemPath = Path.Combine(Application.StartupPath, thisProc.ProcessName+".exe");
			
			// Load the assembly into System.Reflection.Assembly.
			System.Reflection.Assembly assem  = System.Reflection.Assembly.LoadFile(Path.GetFullPath(assemPath));
			
			// Get all custom attributes of the assembly.
			object[] attributes = assem.GetCustomAttributes(false);
			
			// Search DebuggableAttribute attribute from custom attributes.
			foreach(object attribute in attributes)
			{
				// Matched by full type name rather than by a type check.
				if (attribute.GetType().ToString() == "System.Diagnostics.DebuggableAttribute")
				{
					// true if the assembly is compiled as DEBUG build.
					isBuildDebugBuild = ((System.Diagnostics.DebuggableAttribute)attribute).IsJITTrackingEnabled;
					// Only the first matching attribute is used.
					break;
				}
			}
			
			return isBuildDebugBuild;
		}

		/// <summary>
		/// Returns free bytes on the drive holding the startup folder by querying WMI's
		/// Win32_LogicalDisk; for "C:\App" the drive is "C" and the query uses DeviceID="C:". It
		/// also stores the drive letter in the shared _drive field.
		/// </summary>
		private static ulong GetDiskSpace()
		{
			ulong diskSpace = 0;
			char[] splitChars = {':'};
			string[] assemPaths = Application.StartupPath.Split(splitChars);
			_drive = assemPaths[0];
			ManagementObject disk = new ManagementObject("Win32_LogicalDisk.DeviceID=\"" + _drive + ":\"");
			disk.Get();
			diskSpace = (ulong)disk["FreeSpace"];
			
			return diskSpace;
		}

		public static bool HasLog
		{
			get { return _hasLog; }
			set { _hasLog = value; }
		}

		/// <summary>
		/// Caption for the message boxes; starts as the product name and can be replaced by
		/// callers.
		/// </summary>
		public static string ApplicationName
		{
			get { return _applicationName; }
			set { _applicationName = value; }
		}
	}
}
