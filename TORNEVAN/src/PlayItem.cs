/*
 * Stores one play entry as strings and converts its blank time between the text form "HH:MM:SSS"
 * and an integer count kept in NumBlankTime. In that count the first field is multiplied by 600,
 * the second by 10, and the third is divided by 100. CalculateNumBlankTime converts text to count,
 * ConvertNumToTimeformat converts back, and neither runs by itself when a property is set.
 */
using System;

namespace TORNEVAN
{
	public class PlayItem
	{
        #region members

		private string _pl ;
		private string _volume ;
		private string _blankTime;
        private string _numBlankTime;

        #endregion members

        #region Properties

        public string BlankTime
		{
			get{return _blankTime;}
			set{_blankTime = value;}
		}
		
		public string PlayNo
		{
			get{return _pl;}
			set{_pl = value;}
		}
		
		public string Volume
		{
			get{return _volume;}
			set{_volume = value;}
      
		}

		public string NumBlankTime
		{
			get{return _numBlankTime;}
			set{_numBlankTime = value;}
		}

        #endregion Properties

        #region constructors

        /// <summary>
        /// This constructor leaves _numBlankTime null, as do the three-argument, volume-only and
        /// copy constructors; only the two-argument constructor sets it to empty.
        /// </summary>
        public PlayItem()
		{
			_pl		= string.Empty;
			_volume = string.Empty;
			_blankTime	= string.Empty;
		}

		public PlayItem(string pl, string vol)
		{
			_pl					= pl;
			_volume				= vol;
			_blankTime			= string.Empty;
			_numBlankTime		= string.Empty;
		}
                
		public PlayItem(string plNo, string vol, string blankTime)
		{
			_pl					= plNo;
			_volume				= vol;
			_blankTime			= blankTime;
		}

		public PlayItem(string volume)
		{
			_pl					= string.Empty;
			_volume				= volume;
			_blankTime			= string.Empty;
		}

		public PlayItem(PlayItem obj)
		{
			_pl					= obj.PlayNo;
			_volume				= obj.Volume;
			_blankTime			= obj.BlankTime;
		}
		#endregion constructors

		#region SupportedFunctions

		/// <summary>
		/// Example: "01:30:500" gives 1*600 + 30*10 + 500/100 = 905. Null, empty or "0" leave the
		/// result at "0". A field that is not an integer makes Convert.ToInt32 throw, after
		/// _numBlankTime has already been set to "0".
		/// </summary>
		public void CalculateNumBlankTime()
		{
			_numBlankTime = "0";
			if(_blankTime == null)
				return;
			if(_blankTime.Length == 0)
				return;
			if(_blankTime.CompareTo("0") == 0)
				return;
			string [] strArr = _blankTime.Split(':');
			if(strArr.Length == 0)
				return;
			int numTimeOut = 0;
			if(strArr.Length >= 1)
				numTimeOut += Convert.ToInt32(strArr[0]) * 600;
			if(strArr.Length >= 2)
				numTimeOut += Convert.ToInt32(strArr[1]) * 10;
			if(strArr.Length >= 3)
				numTimeOut += Convert.ToInt32(strArr[2]) / 100;

			_numBlankTime = numTimeOut.ToString();
		}

		/// <summary>
		/// Example: 905/600 = 1 with remainder 305, 305/10 = 30, and (305%10)*100 = 500, giving
		/// "01:30:500". Only the hundreds of the third field survive a round trip, so "00:00:150"
		/// becomes 1 and then "00:00:100".
		/// </summary>
		public void ConvertNumToTimeformat()
		{
			_blankTime = "00:00:000";
			if(_numBlankTime == null)
				return;
			if(_numBlankTime.Length == 0)
				return;
			if(_numBlankTime.CompareTo("0") == 0)
				return;
			int numTotal = Convert.ToInt32(_numBlankTime);
			if(numTotal == 0)
				return;
			int numHH = numTotal / 600;
			numTotal = numTotal % 600;
			int numMM = numTotal / 10;
			int numSSS = (numTotal % 10)*100;
			this._blankTime = string.Format("{0:00}:{1:00}:{2:000}", numHH, numMM, numSSS);
		}
		#endregion SupportedFunctions

	}
}
