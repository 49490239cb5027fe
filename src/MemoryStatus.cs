/*
 * Reads physical memory figures through the native global memory status call, using CoreDll on
 * Windows CE and Kernel32 elsewhere. A private wrapper picks the import by platform. Each public
 * property fills a fresh status struct and returns one field as a long, so the two values are read
 * at different moments.
 */
using System;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
	internal class MemoryStatus
	{
        /// <summary>
        /// The field order and widths (32-bit, then pointer-sized) must match the native MEMORYSTATUS
        /// layout, because the struct is marshalled by position.
        /// </summary>
        private struct _MemoryStatus
        {
            /// <summary>
            /// Length comes first, as in the native layout, and the properties set it to the
            /// struct's marshalled size before the call.
            /// </summary>
            public UInt32 Length;
            public UInt32 MemoryLoad;
            public UIntPtr TotalPhysical;
            public UIntPtr AvailPhysical;
            public UIntPtr TotalPageFile;
            public UIntPtr AvailPageFile;
            public UIntPtr TotalVirtual;
            public UIntPtr AvailVirtual;
        }

        private class MemoryStatusWinCE
        {
            [DllImport("CoreDll.dll")]
            public static extern void GlobalMemoryStatus(out _MemoryStatus memoryStatus);

            [DllImport("CoreDll.dll")]
            public static extern int GetSystemMemoryDivision(
                ref UInt32 lpdwStorePages, ref UInt32 lpdwRamPages, ref UInt32 lpdwPageSize);
        }

        private class MemoryStatusWin32
        {
            [DllImport("Kernel32.dll")]
            public static extern void GlobalMemoryStatus(out _MemoryStatus memoryStatus);

            [DllImport("Kernel32.dll")]
            public static extern int GetSystemMemoryDivision(
                ref UInt32 lpdwStorePages, ref UInt32 lpdwRamPages, ref UInt32 lpdwPageSize);
        }

        /// <summary>
        /// Both properties go through this wrapper, so the platform switch lives in one place.
        /// </summary>
        private static void GlobalMemoryStatus(out _MemoryStatus memoryStatus)
        {
            // The platform check runs on every call, choosing between the CoreDll and Kernel32
            // imports at run time.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                MemoryStatusWinCE.GlobalMemoryStatus(out memoryStatus);
            else
                MemoryStatusWin32.GlobalMemoryStatus(out memoryStatus);
        }

        static public long PhysicalFree
		{
			get
			{
                _MemoryStatus memoryStatus = new _MemoryStatus();
                memoryStatus.Length = (UInt32)(Marshal.SizeOf(memoryStatus));
                GlobalMemoryStatus(out memoryStatus);
				// In a 32-bit process the pointer-sized field caps the reported value at about 4 GB.
				return (long)memoryStatus.AvailPhysical.ToUInt64();
			}
		}

		static public long PhysicalTotal
		{
			get
			{
                _MemoryStatus memoryStatus = new _MemoryStatus();
                memoryStatus.Length = (UInt32)(Marshal.SizeOf(memoryStatus));
                GlobalMemoryStatus(out memoryStatus);
                // Returns TotalPhysical in bytes. InfoNodePlatform divides the free value by this
                // one for its percentage, with a guard against zero.
                return (long)memoryStatus.TotalPhysical.ToUInt64();
			}
		}
	}
}
