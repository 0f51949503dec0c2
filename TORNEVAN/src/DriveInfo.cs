using System;

namespace SourceLibrary.Com
{
	/// <summary>
	/// One entry of AppUtil.GetDriveList, shown as a drive tile: Letter is the path the transfer
	/// screens write to (a mount path, or the device's name for the device entry), Name its label.
	/// </summary>
	public class DriveInfo
	{
		private string _letter;
		private string _name;

		public DriveInfo(string letter, string name)
		{
			_letter = letter;
			_name = name;
		}

		public string Letter
		{
			get { return _letter; }
		}

		public string Name
		{
			get { return _name; }
		}
	}
}
