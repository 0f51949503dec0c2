/*
 * Holds parallel arrays that are all created with the same length, so index i across them
 * describes one entry: SNo holds ints, while CM, NoChannel, SampFreq and CMFormat hold strings.
 */
namespace TORNEVAN
{
	/// <summary>
	/// Helper class for storing OrignalCM to Device
	/// </summary>
    public struct DeviceCMData
    {
        public System.Array SNo;
        public System.Array CM;
        public System.Array NoChannel;
        public System.Array SampFreq;
        public System.Array CMFormat;
        /// <summary>
        /// The struct's default constructor leaves every array null, and a negative arraySize makes
        /// Array.CreateInstance throw.
        /// </summary>
        public DeviceCMData(int arraySize)
        {
            SNo = System.Array.CreateInstance(typeof(int), arraySize);
            CM = System.Array.CreateInstance(typeof(string), arraySize);
            NoChannel = System.Array.CreateInstance(typeof(string), arraySize);
            SampFreq = System.Array.CreateInstance(typeof(string), arraySize);
            CMFormat = System.Array.CreateInstance(typeof(string), arraySize);
         }
    }
}
