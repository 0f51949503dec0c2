/*
 * Pairs a PlayItem, whose PlayNo and Volume act as the list's Name and Volume, with an ArrayList
 * of tunes. It also holds static key formats, limits and index bounds for play lists.
 */
using System.Collections;

namespace TORNEVAN
{
	/// <summary>
	/// Helper class for storing play lists in BGM and CM
	/// </summary>
	public class PlayList
	{
        #region Constants

		/// <summary>
		/// These are static fields rather than const, so they can be reassigned at run time. The
		/// three-digit formats pad numbers, so PlTuneKeyFmt turns 7 into "PLAY_007".
		/// </summary>
		public static int MaxPlayListSections		= 999;
		public static int PlayListNameLen		= 8;
		public static string PlIdFmt		= "{0:000}";
		public static string PlVolumeKey		= "VOLUME";
		public static string PlNameKey		= "COMMENT";
		public static int MaxTunesInOneCMPlayList	= 100;
		public static int MaxTunesInOneBGMPlayList	= 100;
		public static string PlTuneKeyFmt		= "PLAY_{0:000}";
		public static string PlTuneVolKeyFmt		= "VOL_{0:000}";
		public static string PlTuneBlankKeyFmt		= "BLANK_{0:000}";
        /// <summary>
        /// Like PlIdFmt this zero-pads to three digits but adds a "P" prefix, so this format string
        /// is not the same as PlIdFmt.
        /// </summary>
        public const string PlNameFmt = "P{0:000}"; 
		/// <summary>
		/// No member of this class checks Name or the tunes against these bounds.
		/// </summary>
		public const int CMUBound = 499;
		public const int BGMLBound = 501;
		public const int BGMUBound = 999;

		#endregion 


        #region Members

        PlayItem	_plInfo	=null;
        ArrayList	_tunes	=null;

        #endregion Members


        #region Properties

        public string Name
		{
			get{return _plInfo.PlayNo;}
			set{_plInfo.PlayNo = value;}
		}
		
		public string Volume
		{
			get{return _plInfo.Volume;}
			set{_plInfo.Volume = value;}
		}
		
		/// <summary>
		/// The setter stores the given list itself, while the constructors copy theirs.
		/// </summary>
		public ArrayList Tunes
		{
			get{return _tunes;}
			set{_tunes = value;}
		}

        #endregion Properties


        #region Constructor

        public PlayList()
		{
			_plInfo = new PlayItem(string.Empty, string.Empty);
			_tunes = new ArrayList();
        }

		/// <summary>
		/// The tunes are copied into a new ArrayList, so later changes to the caller's list do not
		/// affect this one, though the tune objects are shared. A null tunes makes the ArrayList
		/// constructor throw.
		/// </summary>
		public PlayList(string plName, string volume, ArrayList tunes)
		{
			_plInfo = new PlayItem(plName, volume);
			_tunes = new ArrayList(tunes);
		}

		public PlayList(string plName, string volume)
		{
			_plInfo = new PlayItem(plName, volume);
			_tunes = new ArrayList();
        }

		/// <summary>
		/// Only Name and Volume are taken from the other list's item, and its tunes are copied into
		/// a new ArrayList.
		/// </summary>
		public PlayList(PlayList obj)
		{
			_plInfo = new PlayItem(obj.Name, obj.Volume);
			_tunes = new ArrayList(obj.Tunes);
		}

        #endregion Constructor

		#region Destructor

		/// <summary>
		/// The finalizer only sets both fields to null.
		/// </summary>
		~PlayList()
		{
	  		_tunes		= null;
	  		_plInfo		= null;
		}

		#endregion Destructor


    }
}
