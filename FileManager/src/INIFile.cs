using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// INIファイル操作クラス（セクション＝カテゴリ、キー＝値の文字列）
	///</remarks>
	public class INIFile
	{
		/// <summary>
		/// カテゴリ名ごとにキーと値を持つ。どちらもファイル上の順序を保ち、大文字小文字を区別する。
		/// セクション名とキーは前後の空白も含めてそのまま使う（CM.LSTは" "を使う）。
		/// </summary>
		private OrderedDictionary _categories = new OrderedDictionary();
		/// <summary>ファイルの文字コード（日本語WindowsのANSI、BOMなし）</summary>
		private static Encoding _encoding = Encoding.GetEncoding("Shift_JIS");

		//-------------------------------------------------------
		///<remarks>
		///ファイルを読み込む（読めなければ例外）
		///</remarks>
		public static INIFile ReadIni(string fileName)
		{
			INIFile ini = new INIFile();
			OrderedDictionary keys = null;
			// A missing or unreadable file throws here; nothing is caught.
			using (StreamReader sr = new StreamReader(fileName, _encoding))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					// A header must be the whole line, with no spaces around the brackets. "[]"
					// gives a category with an empty name.
					if (line.Length >= 2 && line[0] == '[' && line[line.Length - 1] == ']')
					{
						string category = line.Substring(1, line.Length - 2);
						// A repeated header does not add a category; its keys merge into the first
						// one with that name.
						ini.AddCategory(category);
						keys = (OrderedDictionary)ini._categories[category];
					}
					else if (keys != null && line.IndexOf('=') >= 0)
					{
						// The split is at the first '=', so "a=b=c" gives key "a" and value "b=c".
						int pos = line.IndexOf('=');
						// A repeated key overwrites its value but keeps the position it had first.
						keys[line.Substring(0, pos)] = line.Substring(pos + 1);
					}
				}
			}
			return ini;
		}

		//-------------------------------------------------------
		///<remarks>
		///ファイルに書き込む（書けなければ例外）
		///</remarks>
		public static bool WriteIni(INIFile ini, string fileName)
		{
			// Overwrites the whole file, and throws on failure.
			using (StreamWriter sw = new StreamWriter(fileName, false, _encoding))
			{
				foreach (DictionaryEntry category in ini._categories)
				{
					sw.WriteLine("[" + category.Key + "]");
					foreach (DictionaryEntry entry in (OrderedDictionary)category.Value)
					{
						sw.WriteLine(entry.Key + "=" + entry.Value);
					}
				}
			}
			return true;
		}

		public string[] GetCategories()
		{
			string[] names = new string[_categories.Count];
			_categories.Keys.CopyTo(names, 0);
			return names;
		}

		public string GetCategoryName(int index)
		{
			// An index outside 0..count-1 throws.
			return GetCategories()[index];
		}

		public bool ContainsCategory(string category)
		{
			return _categories.Contains(category);
		}

		/// <summary>
		/// 既にあるカテゴリは追加せずfalseを返す。
		/// </summary>
		public bool AddCategory(string category)
		{
			if (_categories.Contains(category)) return false;
			_categories.Add(category, new OrderedDictionary());
			return true;
		}

		public bool DeleteCategory(string category)
		{
			if (!_categories.Contains(category)) return false;
			_categories.Remove(category);
			return true;
		}

		public void DeleteAllCategories()
		{
			_categories.Clear();
		}

		/// <summary>
		/// カテゴリがなければnull。
		/// </summary>
		public string[] GetKeys(string category)
		{
			// The OrderedDictionary indexer gives null for a missing key rather than throwing.
			OrderedDictionary keys = (OrderedDictionary)_categories[category];
			if (keys == null) return null;
			string[] names = new string[keys.Count];
			keys.Keys.CopyTo(names, 0);
			return names;
		}

		/// <summary>
		/// カテゴリかキーがなければnull。
		/// </summary>
		public string GetValue(string category, string key)
		{
			OrderedDictionary keys = (OrderedDictionary)_categories[category];
			if (keys == null) return null;
			// Null both for a missing category and for a missing key.
			return (string)keys[key];
		}

		/// <summary>
		/// カテゴリがないとき、またはキーが既にあるときはfalse（書き換えはModifyValue）。
		/// </summary>
		public bool AddValue(string category, string key, string value)
		{
			OrderedDictionary keys = (OrderedDictionary)_categories[category];
			if (keys == null || keys.Contains(key)) return false;
			keys.Add(key, value);
			return true;
		}

		public bool DeleteValue(string category, string key)
		{
			OrderedDictionary keys = (OrderedDictionary)_categories[category];
			if (keys == null || !keys.Contains(key)) return false;
			keys.Remove(key);
			return true;
		}

		/// <summary>
		/// 既にあるキーの値だけを書き換える。なければfalse。
		/// </summary>
		public bool ModifyValue(string category, string key, string value)
		{
			OrderedDictionary keys = (OrderedDictionary)_categories[category];
			if (keys == null || !keys.Contains(key)) return false;
			keys[key] = value;
			return true;
		}
	}
}
