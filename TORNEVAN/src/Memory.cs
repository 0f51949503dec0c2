using System;
using System.Runtime.InteropServices;

namespace TORNEVAN
{
	/// <summary>
	/// Blocks on the native heap, for copies of buffers the driver hands over.
	/// </summary>
	public unsafe class Memory
	{
		public static void* Alloc(int size)
		{
			return Marshal.AllocHGlobal(size).ToPointer();
		}

		public static void Copy(void* src, void* dst, int count)
		{
			Buffer.MemoryCopy(src, dst, count, count);
		}

		public static void Free(void* block)
		{
			Marshal.FreeHGlobal((IntPtr)block);
		}
	}
}
