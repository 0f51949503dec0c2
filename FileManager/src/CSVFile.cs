using System;
using System.IO;
using System.Text;

namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// CSVファイル書き出しクラス（Addごとに1行、項目はカンマ区切り、Shift_JIS）
	///</remarks>
	public class CSVFile
	{
		private StreamWriter _writer;

		/// <summary>
		/// ファイルを新規作成する（既にあれば上書き）。
		/// </summary>
		public bool Create(string fileName)
		{
			// Create must run before Add or Close, because _writer stays null until then.
			_writer = new StreamWriter(fileName, false, Encoding.GetEncoding("Shift_JIS"));
			return true;
		}

		public void Add(string[] fields)
		{
			// Fields are joined as given, without quoting or escaping.
			_writer.WriteLine(String.Join(",", fields));
		}

		public void Close()
		{
			_writer.Close();
		}
	}
}
