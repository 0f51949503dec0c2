using System;

namespace FileManager
{
	/// <summary>
	/// ファイル操作の例外。メッセージはFileManagerUtil.GetMessageの文言、原因の例外を内部例外に持つ。
	/// </summary>
	public class FileException : ApplicationException
	{
		/// <summary>
		/// Both constructors only pass their arguments on to ApplicationException.
		/// </summary>
		public FileException(string message) : base(message) { }
		public FileException(string message, Exception inner) : base(message, inner) { }
	}
}
