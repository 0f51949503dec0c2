using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Collections;

namespace FileManager
{
    /*****************************************************************
		 * COM Port settings class
		 * Helper functions to query available COM ports and 
	     * store serial port settings
		 * ****************************************************************/
    /// <summary>
    /// PortSettings の概要の説明です。
    /// </summary>
    public class PortSettings
    {
        #region Port query functions

        /// <summary>
        /// With a null device name the call fills the buffer with every DOS device name, each
        /// ending in a null character.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint QueryDosDevice(string lpDeviceName, IntPtr lpTargetPath, uint ucchMax);

        private static string[] QueryDosDevice()
        {
            #region Local variable declaration

            int returnValue = 0;
            int maxBuffer = 100;
            string returnStrValue = null;
            IntPtr pTarget;
            String[] strArray = null;

            #endregion

            // Repeat until the buffer is big enough; each try has ten times the space: 100, 1000,
            // 10000 bytes and so on.
            while (returnValue == 0)
            {

                #region Allocate memory

                // A new buffer is allocated on each pass and freed in the finally block, so a
                // retry never holds two.
                pTarget = Marshal.AllocHGlobal(maxBuffer);
                if (pTarget == IntPtr.Zero)
                {
                    throw new OutOfMemoryException();
                }

                #endregion

                try
                {


                    #region Get the returnValue and query the devices

                    // The return value is the number of characters written, including the null
                    // characters, or 0 on failure.
                    returnValue = (int)QueryDosDevice(null, pTarget, (uint)maxBuffer);

                    if (returnValue != 0)
                    {
                        returnStrValue = Marshal.PtrToStringAnsi(pTarget, returnValue);
                        // Splitting on the separators also gives empty strings for the closing
                        // null characters.
                        strArray = returnStrValue.Split('\0');
                        break;
                    }
                        // if the reeturnValue = 0 and the error message is "Insuffucient memory", increment the buffer size and query again.
                    else if (Marshal.GetLastWin32Error() == 122) // Insufficient buffer
                        maxBuffer *= 10;
                    else
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                    #endregion
                }
                finally
                {
                    Marshal.FreeHGlobal(pTarget);
                }	// end of try {} finally {}

            } // end of while()			
            return strArray;
        }	// end of QueryDosDevice function

        // Query available COM ports and return an arraylist containing the values.
        public static ArrayList QueryCOMPorts()
        {
            string[] devices = QueryDosDevice();
            ArrayList COMPortStrings = new ArrayList();

            for (int i = 0; i < devices.Length; i++)
            {
                // Keeps only names with the "COM" prefix, such as "COM1"; the empty entries from
                // the split are dropped.
                if (devices[i].ToString().StartsWith("COM"))
                    COMPortStrings.Add(devices[i].ToString());
            }
            return COMPortStrings;
        }	// end of QueryCOMPorts function
        #endregion

        private ulong _transmissionRate;
        private ulong _dataBits;
        private ulong _stopBits;
        private String _parity;
        private String _flowControl;
        private String _comPort;

        // Return default serial port values.
        public PortSettings()
        {
            // Defaults come from the resource messages and constants, so the port and text values
            // follow the current language.
            _comPort = FileManagerUtil.GetMessage("ID_PORT_DEFAULT_COMPORT");
            _transmissionRate = FileManagerUtil.DefaultTxRate;
            _parity = FileManagerUtil.GetMessage("ID_PORT_DEFAULT_PARITY");
            _stopBits = FileManagerUtil.DefaultStopBits;
            _dataBits = FileManagerUtil.DefaultDataBits;
            _flowControl = FileManagerUtil.GetMessage("ID_PORT_DEFAULT_FLOWCONTROL");
        }

        #region Get values

        /*****************************************************************
		 * Get values
		 * Internal function to standardize the variable based on 
		 * a pre-defined language mask.
		 *****************************************************************/
        // Get the value for the parity variable, base on a hardcoded value and not on the actual string
        // This value can then be passed to the serial API.
        public uint GetParity_uint()
        {
            // Parity is kept as a localized text, so it is compared with the resource messages;
            // any text not known gives 0, the same as none.
            if (_parity == FileManagerUtil.GetMessage("ID_PARITY_NONE")) 
                return 0;
            else if (_parity == FileManagerUtil.GetMessage("ID_PARITY_ODD")) 
                return 1;
            else if (_parity == FileManagerUtil.GetMessage("ID_PARITY_EVEN")) 
                return 2;
            else if (_parity == FileManagerUtil.GetMessage("ID_PARITY_MARK")) 
                return 3;
            else return 0;
        }
        // Get the value for flow control, base on a hardcoded value and not on the actual string.
        // This value can then be passed to the serial API.
        // This if else statement seems rather pointless, but given the fact that the windows API is not standard to
        // multiple system we thought it better to standardize anyway.
        public uint GetFlowControl_uint()
        {
            // Order 0 none, 1 hardware, 2 software; any text not known gives 0.
            if (_flowControl == FileManagerUtil.GetMessage("ID_FLW_NONE")) 
                return 0;
            else if (_flowControl == FileManagerUtil.GetMessage("ID_FLW_HW")) 
                return 1;
            else if (_flowControl == FileManagerUtil.GetMessage("ID_FLW_SW")) 
                return 2;
            else return 0;
        }

        // Get the value for the stopbit variable, base on a hardcoded value and not on the actual string.
        // This value can then be passed to the serial API.
        public uint GetStopBit_uint()
        {
            if (_stopBits == 1) 
                return 0;
            else if (_stopBits == 1.5) 
                return 1;
            else if (_stopBits == 2) 
                return 2;
            else return 0;
        }

        #endregion

        // Local properties
        #region Get/Set

        public ulong TransmissionRate
        {
            get { return _transmissionRate; }
            set { _transmissionRate = value; }
        }

        public ulong DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }

        public ulong StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }

        public string Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }

        public string FlowControl
        {
            get { return _flowControl; }
            set { _flowControl = value; }
        }

        public string ComPort
        {
            get { return _comPort; }
            set { _comPort = value; }
        }

        #endregion
    }
}
