/*
 * Wraps the native jccpm32.dll device library in blocking methods that return a status code and
 * fill a localized error text. Initialize creates a window that shares a static AutoResetEvent and
 * passes its handle to JCCPInitialize. Most later operations start an asynchronous native call,
 * wait on that event while pumping messages, then read the outcome from the window's GetResult and
 * cast its buffer to an unsafe struct decoded byte by byte. The settings of the last permitted
 * connection are cached so Connect can tell when an open link must be dropped and reopened.
 * Initialize must run first, and most public methods log and show any exception, then report
 * JCCP_FAIL.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
 
 
using System.Runtime.InteropServices;
using System.Threading;

namespace TORNEVAN
{
	/// <summary>
	/// Summary description for Communication .
	/// </summary>
	public class Communication
	{
		//Msg types
		public const int JCCP_SUCCESS				=	200;
		/// <summary>
		/// Status codes from 200 to 222. Each native call returns one of them at once, and the
		/// window's later reply carries one in ulResult. GetErrorMessage turns most of them into
		/// the message key of the same name.
		/// </summary>
		public const int JCCP_FAIL					=	201;
		public const int JCCP_INVALID_PARAMETER		=	202;
		public const int JCCP_BUSY					=	203;
		public const int JCCP_NOT_INITIALIZED		=	204;
		public const int JCCP_NOT_CONNECTED			=	205;
		/// <summary>
		/// Initialize treats this code as success, so calling it twice does not fail.
		/// InternalConnect does the same with JCCP_ALREADY_CONNECTED (208).
		/// </summary>
		public const int JCCP_ALREADY_INITIALIZED	=	206;
		public const int JCCP_NOT_DISCONNECTED		=	207;
		public const int JCCP_ALREADY_CONNECTED		=	208;
		public const int JCCP_LINE_ERROR			=	209;
		public const int JCCP_DEVICE_TIMEOUT		=	210;
		public const int JCCP_DEVICE_BUSY			=	211;
		public const int JCCP_DEVICE_FAIL			=	212;
		public const int JCCP_UPLOAD_NOT_PERMITTED	=	213;
		public const int JCCP_UPLOAD_NO_SUCH_FILE	=	214;
		public const int JCCP_DOWNLOAD_NOT_PERMITTED=	215;
		/// <summary>
		/// This code has no case of its own in GetErrorMessage, so it gets the generic JCCP_ERROR
		/// text from the default branch.
		/// </summary>
		public const int JCCP_YMODEM_NORMAL_END		=	216;
		public const int JCCP_YMODEM_FILE_READ_ERROR=	217;
		public const int JCCP_YMODEM_FILE_WRITE_ERROR=	218;
		public const int JCCP_YMODEM_USER_ABORT		=	219;
		public const int JCCP_YMODEM_SEQ_ERROR		=	220;
		public const int JCCP_YMODEM_COMMN_TIMEOUT	=	221;
		public const int JCCP_YMODEM_OTHER_ERRORS	=	222;

		// User Messages
		public const int WM_JCCP_MESSAGE		= 0x8001;

		// API ID
		public const int CMD_CONNECT            = 7;
        public const int CMD_SENDFILE           = 13;
        public const int CMD_RECEIVEFILE        = 14;
		
		/// <summary>
		/// Values of the permission byte in a connect reply. InternalConnect tests only for
		/// CONNECT_PERMITTED, so any other byte value counts as a denial.
		/// </summary>
		public const int CONNECT_DENY = 0;
		public const int CONNECT_PERMITTED = 1;

        /// <summary>
        /// For every ...Async import, a JCCP_SUCCESS return only means the request was accepted.
        /// The methods below then wait for the real outcome, which is delivered to the window whose
        /// handle went to JCCPInitialize.
        /// </summary>
        [DllImport("jccpm32.dll")] 
		private static extern int JCCPInitialize(bool bLog, IntPtr hWnd);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPFinish();

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPConnectAsync(string portName, uint baudRate, uint dataBits, uint stopBits, uint parity, uint flowControl, uint inputBufferSize, uint outputBufferSize, out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPDisconnectAsync(out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPClearLogAsync(out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPExecuteAsync(uint startStop, out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPFunctionKeyAsync(uint funcKeyNo, out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPGetLogCountAsync(uint logType, out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPGetLogInformationAsync(uint logType, uint logNo, out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPGetSystemInformationAsync(out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPGetStatusDataAsync(out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPGetTimeNowAsync(out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPSendFileAsync(string fileName, out uint ulRequestID);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPReceiveFileAsync(string srcFileName, string srcDestFileName, out uint ulRequestID);

        /// <summary>
        /// Takes a raw pointer to a result struct, so this import and its caller FreeResult must be
        /// compiled as unsafe.
        /// </summary>
        [DllImport("jccpm32.dll")]
		unsafe private static extern int JCCPFreeResult(JCCPResult *pJccpResult);

        /// <summary>
        /// Writes into two caller-allocated StringBuilders. IsConnectedDevice gives each a capacity
        /// of 2048 and reads only the names as a comma-separated list.
        /// </summary>
        [DllImport("jccpm32.dll")] 
		private static extern int JCCPListDevices(System.Text.StringBuilder DevNames,   System.Text.StringBuilder DevSlNo);

        [DllImport("jccpm32.dll")] 
		private static extern int JCCPSystemResetAsync(out uint ulRequestID);

        /// <summary>
        /// Called synchronously without any request ID. Both IsConnected and IsConnectedDevice use
        /// it as a quick check before doing any other work.
        /// </summary>
        [DllImport("jccpm32.dll")] 
		private static extern bool JCCPIsConnected();	

		private Thread _callback = null;
		
		/// <summary>
		/// Stays null until Listener runs. Every method that waits for a reply reads its outcome
		/// through GetResult, so each of them needs Initialize to have been called first.
		/// </summary>
		private CommWindow _commWindow = null;

		/// <summary>
		/// Static, so all instances share it, and each Initialize replaces it. Because it is
		/// auto-reset, each successful WaitOne consumes exactly one signal from the window.
		/// </summary>
		private static AutoResetEvent _autoEvent = null;
		
		/// <summary>
		/// Settings of the last connection the device permitted. They start as "" and 0, are
		/// written only by InternalConnect, and IsReconnectRqd compares against them.
		/// </summary>
		private string _portName = "";

		private uint _baudRate = 0;

		private uint _dataBits = 0;

		private uint _stopBits = 0;

		private uint _parity = 0;

		private uint _flowCtrl = 0;

		private uint _inputBuffer = 0;

		private uint _outputBuffer = 0;
		/*
		 *	after time out, return false, otherwise return true.
		 */ 
		private bool WaitForCommunicationEvent(int nTimeout)
		{
			// Starts from the configured timeout, which the loop below counts in milliseconds. A
			// nonzero argument overrides it, so passing 0, as SendFile and ReceiveFile do, selects
			// the configured value.
			ulong	ulTimeout = AppUtil.GetConfig().GetCommunicationTimeOut();
			if(nTimeout!=0)
				ulTimeout = (ulong)nTimeout;
			ulong	ulCumuTime = 0;
			
			while(true)
			{
				// The strict greater-than test allows one extra wait. With 20000, the fortieth
				// miss brings the total to exactly 20000, a forty-first wait runs, and only at
				// 20500 does the method return false, about 20.5 s in all.
				if(ulCumuTime > ulTimeout)
				{
					return false;
				}
				
				// Waits in 500 ms slices instead of one long wait, so that messages can be pumped
				// between the slices.
				if(_autoEvent.WaitOne(new TimeSpan(0, 0, 0, 0, 500), false))
				{
					break;
				}
			
				ulCumuTime += 500;

				// Pumping messages on this thread lets the window created by Listener handle the
				// native reply and set the event. Without this step, the WaitOne above could not
				// be released by that reply.
				AppUtil.DoEvents();
			};
			return true;
		}


		/// <summary>
		/// Maps log level bytes 0x01 to 0x06 to localized level names. Any other byte gives an
		/// empty string, so GetLogInformation then builds a string that begins with ": ".
		/// </summary>
		private string GetLogLevel_str(byte level)
		{
			string msg = "";
			
			if(level == 0x01)
			{
				msg = AppUtil.GetMessage("ID_LOG_OP_RECORD");
			}
			else if(level == 0x02)
			{
				msg = AppUtil.GetMessage("ID_LOG_WARNING");
			}
			else if(level == 0x03)
			{
				msg = AppUtil.GetMessage("ID_LOG_ERROR");
			}
			else if(level == 0x04)
			{
				msg = AppUtil.GetMessage("ID_LOG_FATAL_ERROR");
			}
			
			else if(level == 0x05)
			{
				msg = AppUtil.GetMessage("ID_LOG_SYSTEM_ERROR");
			}
			
			else if(level == 0x06)
			{
				msg = AppUtil.GetMessage("ID_LOG_DBG_LOG");
			}

			return msg;
		}

		/// <summary>
		/// Builds all three outputs from one set of remote clock fields. The DateTime constructor
		/// throws ArgumentOutOfRangeException for impossible values such as month 0, and that
		/// exception reaches GetTimeNow's catch block.
		/// </summary>
		private void GetLocaleDateTime_str(int year, int month, int day, int hour, int min, int sec, int msec, ref string timeStr, ref string dateStr, ref DateTime dt)
		{
			DateTime remoteTime = new DateTime(year, month, day, hour, min, sec, msec);

			// Fixed 24-hour form padded to two digits, so hour 9, minute 5, second 7 gives
			// "09:05:07" in any culture.
			timeStr = String.Format("{0:00}:{1:00}:{2:00}",hour, min, sec);
			// The "d" format uses the current culture's short date pattern, so this text changes
			// with the user's locale while the time text does not.
			dateStr = remoteTime.ToString("d");

			dt = remoteTime;
		}

		/// <summary>
		/// Joins two bytes in big-endian order. For example, msb 0x01 and lsb 0x2C give 0x012C,
		/// which is 300.
		/// </summary>
		private ushort GetUSHORT(byte msb, byte lsb)
		{
			ushort sh = (ushort)lsb;

			// The cast to ushort comes before the shift, and the result is OR-ed into a value that
			// already holds lsb, so the low byte is kept.
			sh |= (ushort)((ushort)msb<<8);

			return sh;
		}

		/// <summary>
		/// Decodes an error entry from a code byte and a 16-bit parameter. Codes 0x01 to 0x06 and
		/// 0x21 to 0x23 ignore the parameter. Code 0x24 uses it to choose among message keys. Codes
		/// 0x25 to 0x33 insert it into their message text.
		/// </summary>
		private string GetErrorLog_str(byte code, byte paramHigh, byte paramLow)
		{
			// paramHigh is the most significant byte, so bytes 0x10 and 0x01 give 0x1001.
			ushort param = GetUSHORT(paramHigh, paramLow);
			
			switch(code)
			{
				case	0x01:		// DB_ACCESS_EXCEPTION                       0x010000
					return									AppUtil.GetMessage("ERR_LOG_010000");
				
				case	0x02:		// DB_CONNECTION_EXCEPTION                   0x020000
					return									AppUtil.GetMessage("ERR_LOG_020000");
				
				case	0x03:		// DB_UPDATE_EXCEPTION                       0x030000
					return									AppUtil.GetMessage("ERR_LOG_030000");
				
				case	0x04:		// DB_QUERY_EXCEPTION                        0x040000
					return									AppUtil.GetMessage("ERR_LOG_040000");
				
				case	0x05:		// DB_PROCESSING_EXCEPTION                   0x050000
					return									AppUtil.GetMessage("ERR_LOG_050000");
				
				case	0x06:		// DB_ENVIRONMENT_CHANGE_EXCEPTION           0x060000
					return									AppUtil.GetMessage("ERR_LOG_060000");
				
				case	0x21:		// No disk space                             0x21XXXX         XXXX:Category                  
					return									AppUtil.GetMessage("ERR_LOG_21");
				
				case	0x22:		// Disk performance degradation              0x22XXXX         XXXX:Category                  
					return									AppUtil.GetMessage("ERR_LOG_22");
				
				case	0x23:		// Disk failure                              0x23XXXX         XXXX:Category                  
					return									AppUtil.GetMessage("ERR_LOG_23");
				
				case	0x24:		// Write failure of disk             		 0x24XXXX         XXXX:Category                  
					// Code 0x24 with parameter 0x1001 chooses key ERR_LOG_241001. A parameter with
					// no case of its own, such as 0x0002, falls to the combined text below.
					switch(param)
					{
						case	0x0001:	// write failure of .log
							return							AppUtil.GetMessage("ERR_LOG_240001");
						
						case	0x0003:
							return							AppUtil.GetMessage("ERR_LOG_240003");
						
						case	0x0030:
							return							AppUtil.GetMessage("ERR_LOG_240030");
						
						case	0x1001:
							return							AppUtil.GetMessage("ERR_LOG_241001");
						
						case	0x1002:
							return							AppUtil.GetMessage("ERR_LOG_241002");
						
						case	0x1003:
							return							AppUtil.GetMessage("ERR_LOG_241003");
						
						case	0x1060:
							return							AppUtil.GetMessage("ERR_LOG_241060");
						
						// Joins the generic 0x24 text with the unknown text, instead of returning
						// the unknown text alone, so the reader still sees the category.
						default:
							return							AppUtil.GetMessage("ERR_LOG_24") + " - " + AppUtil.GetMessage("ERR_LOG_UNKNOWN");
					}
				
				case	0x25:		// Disk check occured error                  0x25XXXX         XXXX:Category                  
					// String.Format puts the ushort in decimal form, so parameter 0x0010 appears
					// as 16 in place of {0} in the message.
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_25"), param);
				
				case	0x26:		// Lack of disk space for error file         0x26XXXX         XXXX:Category                  
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_26"), param);
				
				case	0x27:		// External RDBMS table conflict             0x27XXXX         XXXX:Table number             
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_27"), param);
				
				case	0x28:		// Internal RDBMS data recovery progressing  0x28XXXX         XXXX:Category                  
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_28"), param);
				
				case	0x29:		// Internal RDBMS data recovery error (1)    0x29XXXX         XXXX:Category                  
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_29"), param);
				
				case	0x2A:		// Internal RDBMS data recovery error (2)    0x2AXXXX         XXXX:Category                  
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_2A"), param);
				
				case	0x2B:		// Internal RDBMS table conflict             0x2BXXXX         XXXX:Table number             
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_2B"), param);
				
				case	0x2C:		// CFS recomposition completion event        0x2CXXXX         XXXX:Category                  
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_2C"), param);
				
				case	0x2D:		// CFS recomposition error                   0x2DXXXX         XXXX:Category                  
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_2D"), param);
				
				case	0x2E:		// Table file open error                     0x2EXXXX         XXXX:Table number             
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_2E"), param);
				
				case	0x2F:		// Table file copy error                     0x2FXXXX         XXXX:Table number             
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_2F"), param);
				
				case	0x32:		// Batch Overwrite table column error         0x32XXXX         XXXX:Table number             
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_32"), param);
				
				case	0x33:		// Batch Overwrite data row duplication error
					return	String.Format(					AppUtil.GetMessage("ERR_LOG_33"), param);				
				// Code bytes with no case here, including 0x30 and 0x31 that lie between the
				// handled ranges, give only the unknown text.
				default:
					return									AppUtil.GetMessage("ERR_LOG_UNKNOWN");
			}
		}
		
		/// <summary>
		/// Event entries use the same code and parameter layout as error entries. A nonzero
		/// parameter is reported as unknown whatever the code, and otherwise only the code selects the
		/// message.
		/// </summary>
		private string GetEventLog_str(byte code, byte paramHigh, byte paramLow)
		{
			ushort param = GetUSHORT(paramHigh, paramLow);

			// This check comes before the switch, so even a known code with a nonzero parameter gives
			// the unknown text.
			if(param != 0)
				return 	AppUtil.GetMessage("EVT_LOG_UNKNOWN");

			switch(code)
			{
				case	0x01:		// DB Creation event                         0x010000       
					return									AppUtil.GetMessage("EVT_LOG_010000");
				
				case	0x02:		// Column addition, table conversion event   0x020000       
					return									AppUtil.GetMessage("EVT_LOG_020000");
				
				case	0x03:		// DB zero initialize event                  0x030000       
					return									AppUtil.GetMessage("EVT_LOG_030000");
				
				case	0x11:		// Initialize event                          0x110000       
					return									AppUtil.GetMessage("EVT_LOG_110000");
				
				case	0x12:		// Image lifetime end warning event          0x120000       
					return									AppUtil.GetMessage("EVT_LOG_120000");
				
				case	0x13:		// Image lifetime collection event           0x130000       
					return									AppUtil.GetMessage("EVT_LOG_130000");
				
				case	0x14:		// Log lifetime end warning event            0x140000       
					return									AppUtil.GetMessage("EVT_LOG_140000");
				
				case	0x21:		// Start by day event                        0x210000       
					return									AppUtil.GetMessage("EVT_LOG_210000");
				
				case	0x22:		// Upgrade event                             0x220000       
					return									AppUtil.GetMessage("EVT_LOG_220000");
				
				case	0x23:		// Operation environment event               0x230000       
					return									AppUtil.GetMessage("EVT_LOG_230000");
				
				case	0x24:		// Time modification event                   0x240000       
					return									AppUtil.GetMessage("EVT_LOG_240000");
				
				case	0x31:		// Change to communication environment event 0x310000       
					return									AppUtil.GetMessage("EVT_LOG_310000");
				
				case	0x32:		// Change to IP check environment event      0x320000       
					return									AppUtil.GetMessage("EVT_LOG_320000");
				
				case	0x41:		// Class start event                		 0x410000       
					return									AppUtil.GetMessage("EVT_LOG_410000");
				
				case	0x42:		// Class end event                		     0x420000       
					return									AppUtil.GetMessage("EVT_LOG_420000");
				
				case	0x51:		// Receive batch upload event                0x510000       
					return									AppUtil.GetMessage("EVT_LOG_510000");
				
				case	0x52:		// Event on running batch arrival            0x520000       
					return									AppUtil.GetMessage("EVT_LOG_520000");
				
				case	0x61:		// Image download receive event              0x610000       
					return									AppUtil.GetMessage("EVT_LOG_610000");
				
				case	0x62:		// Event during expanding image              0x620000       
					return									AppUtil.GetMessage("EVT_LOG_620000");
				
				case	0x72:		// Time correction result event              0x720000       
					return									AppUtil.GetMessage("EVT_LOG_720000");
				
				case	0x73:		// Time period correction result event       0x730000       
					return									AppUtil.GetMessage("EVT_LOG_730000");
				
				case	0x81:		// Remote diagnosis event                    0x810000       
					return									AppUtil.GetMessage("EVT_LOG_810000");
				
				case	0x91:		// Log update event                          0x910000       
					return									AppUtil.GetMessage("EVT_LOG_910000");
				
				case	0x92:		// Change to log operation mode event        0x920000       
					return									AppUtil.GetMessage("EVT_LOG_920000");
				
				default:
					return									AppUtil.GetMessage("EVT_LOG_UNKNOWN");
			}
		}

		/// <summary>
		/// The uint arguments widen to ulong, so the comparisons against the uint fields are exact.
		/// A single difference is enough. For example, cached "COM1" against a requested "COM2"
		/// returns true even if every number matches.
		/// </summary>
		private bool IsReconnectRqd(string portName, ulong baudRate, ulong dataBits, ulong stopBits, ulong parity, ulong flowControl, ulong inputBufferSize, ulong outputBufferSize)
		{
			if(
				portName != _portName			||
				baudRate != _baudRate			||
				dataBits != _dataBits			||
				stopBits != _stopBits			||
				flowControl != _flowCtrl		||
				parity != _parity				||
				inputBufferSize != _inputBuffer	||
				outputBufferSize != _outputBuffer
				)
			{
				return true;
			}
				
			return false;
		}
		
		/// <summary>
		/// Writes the message through the ref parameter and returns nothing. JCCP_SUCCESS clears
		/// the text, and the long argument lets both immediate returns and the casted ulong results
		/// share this switch.
		/// </summary>
		private void GetErrorMessage(long errorCode, ref string errMsg)
		{
			switch(errorCode)
			{
				case JCCP_SUCCESS:
					errMsg = "";
					break;

				case JCCP_FAIL:
					errMsg = AppUtil.GetMessage("JCCP_FAIL");
					break;

				case JCCP_INVALID_PARAMETER:
					errMsg = AppUtil.GetMessage("JCCP_INVALID_PARAMETER");
					break;
				
				case JCCP_BUSY:
					errMsg = AppUtil.GetMessage("JCCP_BUSY");
					break;
				
				case JCCP_NOT_INITIALIZED:
					errMsg = AppUtil.GetMessage("JCCP_NOT_INITIALIZED");
					break;
				
				case JCCP_NOT_CONNECTED:
					errMsg = AppUtil.GetMessage("JCCP_NOT_CONNECTED");
					break;
				
				case JCCP_NOT_DISCONNECTED:
					errMsg = AppUtil.GetMessage("JCCP_NOT_DISCONNECTED");
					break;
				
				case JCCP_LINE_ERROR:
					errMsg = AppUtil.GetMessage("JCCP_LINE_ERROR");
					break;
				
				case JCCP_DEVICE_TIMEOUT:
					errMsg = AppUtil.GetMessage("JCCP_DEVICE_TIMEOUT");
					break;
				
				case JCCP_DEVICE_BUSY:
					errMsg = AppUtil.GetMessage("JCCP_DEVICE_BUSY");
					break;
				
				case JCCP_DEVICE_FAIL:
					errMsg = AppUtil.GetMessage("JCCP_DEVICE_FAIL");
					break;
				
				case JCCP_UPLOAD_NOT_PERMITTED:
					errMsg = AppUtil.GetMessage("JCCP_UPLOAD_NOT_PERMITTED");
					break;
				
				case JCCP_UPLOAD_NO_SUCH_FILE:
					errMsg = AppUtil.GetMessage("JCCP_UPLOAD_NO_SUCH_FILE");
					break;

				case JCCP_YMODEM_FILE_READ_ERROR:
					errMsg = AppUtil.GetMessage("JCCP_YMODEM_FILE_READ_ERROR");
					break;
				
				case JCCP_YMODEM_FILE_WRITE_ERROR:
					errMsg = AppUtil.GetMessage("JCCP_YMODEM_FILE_WRITE_ERROR");
					break;
				
				case JCCP_YMODEM_USER_ABORT:
					errMsg = AppUtil.GetMessage("JCCP_YMODEM_USER_ABORT");
					break;
				
				case JCCP_YMODEM_SEQ_ERROR:
					errMsg = AppUtil.GetMessage("JCCP_YMODEM_SEQ_ERROR");
					break;
				
				case JCCP_YMODEM_COMMN_TIMEOUT:
					errMsg = AppUtil.GetMessage("JCCP_YMODEM_COMMN_TIMEOUT");
					break;
				
				case JCCP_YMODEM_OTHER_ERRORS:
					errMsg = AppUtil.GetMessage("JCCP_YMODEM_OTHER_ERRORS");
					break;
				
				// Covers codes without a case of their own, such as 206, 208, 215 and 216, as well
				// as any value outside the JCCP range.
				default:
					errMsg = AppUtil.GetMessage("JCCP_ERROR");
					break;

			}
		}

		/// <summary>
		/// Makes one connection attempt and returns a JCCP code. Each failure path fills errMsg.
		/// The cached settings are updated only when the device permits the connection.
		/// </summary>
		unsafe private long InternalConnect(string portName, uint baudRate, uint dataBits, uint stopBits, uint parity, uint flowControl, uint inputBufferSize, uint outputBufferSize, ref string errMsg)
		{
			
			long retVal;
			uint requestID=0;
			JCCPConnectData	*connectData;
		
			retVal = JCCPConnectAsync(
				portName,
				baudRate,
				dataBits,
				stopBits,
				parity,
				flowControl,
				inputBufferSize,
				outputBufferSize,
				out requestID
				);

			// An existing link is reported as success without touching the cached settings.
			// Connect relies on this, because IsReconnectRqd then compares the new settings
			// against those of the older link.
			if(retVal == (long)TORNEVAN.Communication.JCCP_ALREADY_CONNECTED)
			{
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;
			}
			
			if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
			{
				this.GetErrorMessage
					(
					retVal,ref errMsg
					);
				return retVal;
			}

			// Gives the device up to about 20 s to answer. When time runs out, the timeout text is
			// set and JCCP_FAIL is returned, even if the device answers later.
			if(!WaitForCommunicationEvent(20000)) //20 sec
			{
				errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
				return (long)TORNEVAN.Communication.JCCP_FAIL;
			}

			// The reply's own status is checked before its buffer is read, so an error reply never
			// reaches the struct cast below.
			if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
			{
				GetErrorMessage((long)_commWindow.GetResult().ulResult, ref errMsg);
				return (long)_commWindow.GetResult().ulResult;
			}

			// A successful reply with an empty buffer carries no permission byte, so the code
			// treats it as a failure and uses the generic JCCP_FAIL text.
			if(_commWindow.GetResult().ulBufferSize>0)
			{
				connectData = (JCCPConnectData*)_commWindow.GetResult().lpBuffer;
		
				if(connectData->byPermission == CONNECT_PERMITTED)
				{
					// The settings are stored only here. This lets a later Connect with the same
					// values skip the disconnect-and-reconnect path.
					_portName		= portName;
					_baudRate		= baudRate;		
					_dataBits		= dataBits; 
					_parity			= parity; 	
					_stopBits		= stopBits;	
					_flowCtrl		= flowControl;
					_inputBuffer	= inputBufferSize;
					_outputBuffer	= outputBufferSize;

					return (long)TORNEVAN.Communication.JCCP_SUCCESS;
				}
				else
				{	
					errMsg = AppUtil.GetMessage("ID_CONNECT_DENY");
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			}
			else
			{
				GetErrorMessage(TORNEVAN.Communication.JCCP_FAIL, ref errMsg);
				return (long)TORNEVAN.Communication.JCCP_FAIL;
			}
		}

		/// <summary>
		/// Waits for the reply the same way InternalConnect does. It does not clear the cached
		/// settings, so they keep the values of the last permitted connection.
		/// </summary>
		private long InternalDisconnect( ref string errMsg)
		{
			long retVal;
			uint requestID=0;
		
			
			retVal = JCCPDisconnectAsync(out requestID);
			
			if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
			{
				GetErrorMessage(retVal,ref errMsg);
				return retVal;
			}

			if(!WaitForCommunicationEvent(20000)) //20 sec
			{
				errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
				return (long)TORNEVAN.Communication.JCCP_FAIL;
			}

			if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
			{
				this.GetErrorMessage(
					(long)_commWindow.GetResult().ulResult, ref errMsg);
				return (long)_commWindow.GetResult().ulResult;
			}


			return (long)TORNEVAN.Communication.JCCP_SUCCESS;
		}

		/// <summary>
		/// constructor
		/// </summary>
		public Communication()
		{
		}

		/// <summary>
		/// observe the main window's event .
		/// </summary>
		public void Listener()
		{
			// Passes in the shared event so the window can signal it. The window must be created
			// on the thread that later pumps messages in WaitForCommunicationEvent.
			_commWindow = new CommWindow(_autoEvent);
			_commWindow.Show();
		}

		/// <summary>
		/// initialize communiction device .
		/// </summary>
		public long Initialize(bool bLog, ref string errMsg)
		{
			// The event must exist before the window is created, because it is handed to the window.
			_autoEvent = new AutoResetEvent(false);
			// Mono's X11 driver is not safe with windows on two threads (they race on each other's
			// events), so the window lives on the caller's UI thread, whose loop delivers the replies.
			Listener();
			
			// The window's Load signals the event the first time.
			_autoEvent.WaitOne();

			long error;
			// The native layer is given the handle of the hidden window. Replies
			// to every asynchronous call arrive through that window.
			error = JCCPInitialize(bLog, _commWindow.Handle);
			
			// Calling Initialize again is turned into success here, which keeps a second call from
			// failing.
			if(error == Communication.JCCP_ALREADY_INITIALIZED) 
				error = Communication.JCCP_SUCCESS;

			// Only a negative code sets the failure text. The JCCP codes in the 200s leave errMsg
			// empty and are returned for the caller to test.
			if(error < 0) 
				errMsg = AppUtil.GetMessage("ID_INIT_FAIL");
			else 
				errMsg = "";

			return error;
		}

		/// <summary>
		/// finalize communication device
		/// </summary>
		public long Finish()
		{
			// _commWindow is assigned only by Initialize, so calling Finish before Initialize
			// throws NullReferenceException, and that exception is not caught here.
			_commWindow.Close();
			
			return JCCPFinish();
		}
		
		/// <summary>
		/// Connects, then reconnects if the open link uses different settings. For example, after a
		/// connect on COM1, a call for COM2 gets 208 and counts as success, IsReconnectRqd returns
		/// true, and the link is closed and opened again on COM2.
		/// </summary>
		public long Connect(string portName, uint baudRate, uint dataBits, uint stopBits, uint parity, uint flowControl, uint inputBufferSize, uint outputBufferSize, ref string errMsg)
		{
			try
			{
				long retVal;
			
				retVal = InternalConnect(portName, baudRate, dataBits, stopBits, parity, flowControl, inputBufferSize, outputBufferSize, ref errMsg);

				// When the first attempt really opened the link, InternalConnect has just cached
				// these same values, so this test is false and no second attempt is made.
				if(retVal == TORNEVAN.Communication.JCCP_SUCCESS 
					&& IsReconnectRqd(portName, baudRate, dataBits, stopBits, parity, flowControl, inputBufferSize, outputBufferSize)
					)
				{
					// A failed disconnect is returned at once, with errMsg already filled, and the
					// second connect is never tried.
					retVal = InternalDisconnect(ref errMsg);

					if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
					{
						return retVal;
					}	

					// At this point the link is closed, so this attempt either really connects,
					// caching the new settings, or returns its own failure.
					retVal = InternalConnect(portName, baudRate, dataBits, stopBits, parity, flowControl, inputBufferSize, outputBufferSize, ref errMsg);
				}
					
				return retVal;
			}
			catch(Exception e)
			{
				// An unexpected exception is written to the file log and shown to the user.
				// Control then falls through to the JCCP_FAIL report below.
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}

			// Overwrites any partial text with the generic JCCP_FAIL message, so after an
			// exception errMsg never holds a stale value.
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return TORNEVAN.Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Only adds exception handling around InternalDisconnect. The cached settings are left as
		/// they were.
		/// </summary>
		public long Disconnect(ref string errMsg)
		{
			try
			{
				return InternalDisconnect(ref errMsg);
				
			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}

			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Uses the same steps as most operations: an immediate status check, a wait of about 20 s,
		/// and a check of the reply status. No reply buffer is read.
		/// </summary>
		public long ClearLog(ref string errMsg)
		{
			try
			{
				long retVal;
				uint requestID=0;
		
			
				retVal = JCCPClearLogAsync(out requestID);
			
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}

				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				return (long)TORNEVAN.Communication.JCCP_SUCCESS;
			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// startStop goes to the device unchanged. Success means only that the reply status was
		/// JCCP_SUCCESS, because the reply buffer is never read.
		/// </summary>
		public long Execute(uint startStop, ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
			
				retVal = JCCPExecuteAsync(startStop, out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				return (long)TORNEVAN.Communication.JCCP_SUCCESS;
			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// The function key number goes through unchanged, and the result comes only from the reply
		/// status.
		/// </summary>
		public long FunctionKey(uint funcKeyNo, ref string errMsg)
		{
			try
			{
				long retVal;
				uint requestID=0;

				retVal = JCCPFunctionKeyAsync(funcKeyNo, out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}
			
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// logCount is written only when the reply has a non-empty buffer. On every failure path,
		/// the caller's value is left unchanged.
		/// </summary>
		unsafe public long GetLogCount(uint logType, ref uint logCount, ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
		
				retVal = JCCPGetLogCountAsync(logType, out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				if(_commWindow.GetResult().ulBufferSize>0)
				{
					byte msb,lsb;
					JCCPLogCount *logCountInfo;

					logCountInfo = (JCCPLogCount*)(_commWindow.GetResult().lpBuffer);

					// byLogCount0 is the high byte. Bytes 0x00 and 0x2A give a count of 42, so
					// counts above 65535 cannot be expressed here.
					msb = logCountInfo->byLogCount0;
					lsb = logCountInfo->byLogCount1;

					logCount = GetUSHORT(msb, lsb);

				}
				else
				{
					GetErrorMessage(TORNEVAN.Communication.JCCP_FAIL, ref errMsg);
					return Communication.JCCP_FAIL;
				}
				
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Builds one text line for log entry logNo: the level text, then ": ", then the decoded
		/// entry. logType chooses which decoder reads the code and parameter bytes.
		/// </summary>
		unsafe public long GetLogInformation(uint logType, uint logNo, ref string logString, ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
		
				retVal = JCCPGetLogInformationAsync(logType, logNo, out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				if(_commWindow.GetResult().ulBufferSize>0)
				{
					JCCPLogInfo *logInfo;

					logInfo = (JCCPLogInfo*)(_commWindow.GetResult().lpBuffer);

					string errorLog;
					// Type 2 is decoded as an event entry. Every other type, including unknown
					// ones, goes through the error decoder.
					if(logType == 2)
					{
						errorLog = GetEventLog_str(logInfo->byLogCount7,logInfo->byLogCount8,logInfo->byLogCount9);
					}
					else
					{
						errorLog = GetErrorLog_str(logInfo->byLogCount7,logInfo->byLogCount8,logInfo->byLogCount9);
					}
					// byLogCount6 holds the level, byLogCount7 the code, and 8 and 9 the high and
					// low parameter bytes. For example, level 0x03 and code 0x23 give the error
					// level text, ": ", then the ERR_LOG_23 text.
					logString = GetLogLevel_str(logInfo->byLogCount6) + ": " + errorLog;
				}
				else
				{
					GetErrorMessage(TORNEVAN.Communication.JCCP_FAIL, ref errMsg);
					return Communication.JCCP_FAIL;
				}
				
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Fills the model byte and two 16-bit numbers from the reply. All three ref outputs are
		/// written only when a non-empty buffer arrives.
		/// </summary>
		unsafe public long GetSystemInformation(ref byte model, ref ushort plNo, ref ushort verNo, ref string errMsg)
		{
			try
			{
				long retVal;
				uint requestID=0;

				retVal = JCCPGetSystemInformationAsync(out requestID);

				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}
				
				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				if(_commWindow.GetResult().ulBufferSize>0)
				{
					JCCPSystemInfo *sysInfo;
					sysInfo = (JCCPSystemInfo*)(_commWindow.GetResult().lpBuffer);

					byte msb, lsb;

					// The model byte is copied as is. The number fields are stored high byte first
					// and joined by GetUSHORT.
					model = sysInfo->byModel;

					msb = sysInfo->byPLNo0;
					lsb = sysInfo->byPLNo1;
					
					plNo = GetUSHORT(msb, lsb);

					msb = sysInfo->byVerNo0;
					lsb = sysInfo->byVerNo1;
					
					verNo = GetUSHORT(msb, lsb);

				}
				else
				{
					GetErrorMessage(TORNEVAN.Communication.JCCP_FAIL, ref errMsg);
					return Communication.JCCP_FAIL;
				}
				
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		public long GetStatusData(ref string errMsg)
		{
			return 0;
		}
		
		/// <summary>
		/// Reads the device clock and returns it as a time string, a culture-formatted date string
		/// and a DateTime. Impossible field values make the DateTime constructor throw, which ends
		/// in the catch block and JCCP_FAIL.
		/// </summary>
		unsafe public long GetTimeNow(ref string timeStr, ref string dateStr, ref DateTime dt, ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
		
				retVal = JCCPGetTimeNowAsync(out requestID);

				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}
				
				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				if(_commWindow.GetResult().ulBufferSize>0)
				{
					JCCPTimeInfo *timeInfo;
					timeInfo = (JCCPTimeInfo*)(_commWindow.GetResult().lpBuffer);

					byte msb, lsb;
					ushort year;

					msb = timeInfo->byYear0;
					lsb = timeInfo->byYear1;

					// The year takes two bytes, high byte first, so bytes 0x07 and 0xE8 give 2024.
					year = GetUSHORT(msb, lsb);					
					
					// The device reply has no millisecond field, so 0 is passed and the returned
					// DateTime always has whole seconds.
					GetLocaleDateTime_str(year, timeInfo->byMonth, timeInfo->byDay, 
						timeInfo->byHour, timeInfo->byMinute, timeInfo->bySec, 0, 
						ref timeStr, ref dateStr, ref dt);
				}
				else
				{
					GetErrorMessage(TORNEVAN.Communication.JCCP_FAIL, ref errMsg);
					return Communication.JCCP_FAIL;
				}
				
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Waits with the configured timeout instead of the fixed 20 s used elsewhere, because the
		/// argument 0 makes WaitForCommunicationEvent read the configuration.
		/// </summary>
		public long SendFile(string fileName, ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
		
				retVal = JCCPSendFileAsync(fileName, out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				// A timeout here reports JCCP_FAIL to the caller, but the native transfer that was
				// already started is not cancelled by this method.
				if(!WaitForCommunicationEvent(0))
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				return (long)TORNEVAN.Communication.JCCP_SUCCESS;


			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Follows the same flow as SendFile, including the configured timeout. Both file names go
		/// unchanged to the native call.
		/// </summary>
		public long ReceiveFile(string srcFileName, string srcDestFileName, ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
		
				retVal = JCCPReceiveFileAsync(srcFileName, srcDestFileName, out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(0))
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}
				
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Passes the pointer straight to the native library. The caller owns the pointer, and
		/// after a successful call it must not be used again.
		/// </summary>
		unsafe public long FreeResult(JCCPResult *result, ref string errMsg)
		{
			try
			{
				long retVal;

				retVal = JCCPFreeResult(result);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}
				return (long)TORNEVAN.Communication.JCCP_SUCCESS;
			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}

		/// <summary>
		/// Returns true if a link is already open, whatever devName is. Otherwise it asks for the
		/// attached device names and looks for devName among them.
		/// </summary>
		public bool IsConnectedDevice(string devName, ref string errMsg)
		{
			try
			{
				if(JCCPIsConnected())
				{
					return true;
				}

				// These capacities set how many characters the native call can write into each
				// buffer.
				System.Text.StringBuilder DevNames = new System.Text.StringBuilder(2048);
				System.Text.StringBuilder DevSlNo = new System.Text.StringBuilder(2048);
				

				long retVal;
				retVal =JCCPListDevices(DevNames, DevSlNo);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return false;
				}

				string str = DevNames.ToString();

				char[] delimiter = {','};

                // Names are compared exactly and case-sensitively, so spaces around the commas
                // stop a match.
                foreach (string subStr in str.Split(delimiter))
				{
					if(subStr.Equals(devName))
					{
						return true;
					}
				}

				// Reached only when the list was read but held no matching name. A failed listing
				// returns earlier with its own JCCP text.
				errMsg = AppUtil.GetMessage("ID_NODEVICE");
				return false;
			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return false;
		}
		
		/// <summary>
		/// Despite the name, this call blocks like the others until the reply arrives or about 20 s
		/// pass, and its result comes only from the reply status.
		/// </summary>
		public long SystemResetAsync(ref string errMsg)
		{
			try
			{

				long retVal;
				uint requestID=0;
		
				retVal = JCCPSystemResetAsync(out requestID);
				
				if(retVal != TORNEVAN.Communication.JCCP_SUCCESS)
				{
					GetErrorMessage(retVal,ref errMsg);
					return retVal;
				}

				if(!WaitForCommunicationEvent(20000)) //20 sec
				{
					errMsg = AppUtil.GetMessage("ID_APP_TIMEOUT");
				
					return (long)TORNEVAN.Communication.JCCP_FAIL;
				}
			
				if(_commWindow.GetResult().ulResult != (ulong)Communication.JCCP_SUCCESS)
				{
					this.GetErrorMessage(
						(long)_commWindow.GetResult().ulResult, ref errMsg);
					return (long)_commWindow.GetResult().ulResult;
				}

				return (long)TORNEVAN.Communication.JCCP_SUCCESS;

			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			GetErrorMessage(
				TORNEVAN.Communication.JCCP_FAIL,
				ref errMsg
				);
			
			return Communication.JCCP_FAIL;
		}
		
		/// <summary>
		/// Returns the native flag directly. An exception is logged and shown, then reported as
		/// false, so the caller cannot tell it apart from a closed link.
		/// </summary>
		public bool IsConnected()
		{
			try
			{
				return JCCPIsConnected();	
			}
			catch(Exception e)
			{
				ErrorLogger.ErrorLog.Write (ErrorLogger.LogType.FILE, e);
				ErrorLogger.ErrorLog.Show (ErrorLogger.LogType.FILE, e);
			}
			
			return false;
		}
	}
}
