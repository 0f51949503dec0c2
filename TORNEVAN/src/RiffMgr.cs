/*
 * Exposes functions exported by the native riffmgr.dll to managed code as static extern methods,
 * with no managed logic in between. Nearly every entry point takes file path strings plus, for
 * some, one int parameter, and returns an int whose meaning is set by the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace TORNEVAN
{
	public class RiffMgr
	{
		/// <summary>
		/// With no CharSet given, each string argument is marshalled as an ANSI string, and the
		/// platform's default calling convention is used, so the native exports must match both. A
		/// missing DLL or export surfaces only when the method is first called.
		/// </summary>
		[DllImport("riffmgr.dll")]
		public static extern int EncodeWAV(string infilename, string outFilename);
		[DllImport("riffmgr.dll")]
		public static extern int GetWAVPlayTime(string infilename);
		/// <summary>
		/// Each ref UInt32 passes the address of the caller's variable so the native code can write
		/// all nine values back. C# requires those variables to be assigned before the call.
		/// </summary>
		[DllImport("riffmgr.dll")]
		public static extern int GetRiffInfo(string filename, ref UInt32 bitRate, ref UInt32 blockSize, ref UInt32 chNum,
			ref UInt32 datSize, ref UInt32 dataStart, ref UInt32 fileSize, ref UInt32 format, 
			ref UInt32 sampleBits, ref UInt32 sampleFreq);
		[DllImport("riffmgr.dll")]
		public static extern int CutBlankPart(string inFile, string outFile, int cutLevel);
		[DllImport("riffmgr.dll")]
		public static extern	int	SetAmplitude(string inFile, string outFile, int level);
		[DllImport("riffmgr.dll")]
		public static extern int SetNoiseGate(string inFile, string outFile, int cutLevel);
		[DllImport("riffmgr.dll")]
		public static extern	int	SetDRange(string inFile, string outFile, int level);
		[DllImport("riffmgr.dll")]
		public static extern	int	SetLowPassFilter(string inFile, string outFile, int cutoffFs);
		[DllImport("riffmgr.dll")]
		public static extern	int	SetHighPassFilter(string inFile, string outFile, int cutoffFs);
		[DllImport("riffmgr.dll")]
		public static extern int MicrolawFileEncode(string inFile, string outFile);
		[DllImport("riffmgr.dll")]
		public static extern int MicrolawFileDecode(string inFile, string outFile);
		[DllImport("riffmgr.dll")]
		public static extern int DownSample(string inFile, string outFile);
		[DllImport("riffmgr.dll")]
		public static extern int UpSample(string inFile, string outFile);
		[DllImport("riffmgr.dll")]
		public static extern	int Stereo2Mono(string inFile, string outFile);
	}
}
