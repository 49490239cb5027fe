using System;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
	/// <summary>
	/// Reads physical memory figures through GlobalMemoryStatus, choosing the Windows CE or Win32
	/// library at run time.
	/// </summary>
	internal class MemoryStatus
	{
        /// <summary>
        /// The field order and 32-bit widths must match the native MEMORYSTATUS layout, because the
        /// struct is marshalled by position.
        /// </summary>
        private struct _MemoryStatus
        {
            public UInt32 Length;
            public UInt32 MemoryLoad;
            public UInt32 TotalPhysical;
            public UInt32 AvailPhysical;
            public UInt32 TotalPageFile;
            public UInt32 AvailPageFile;
            public UInt32 TotalVirtual;
            public UInt32 AvailVirtual;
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

        private static void GlobalMemoryStatus(out _MemoryStatus memoryStatus)
        {
            // The platform is checked on every call, so only the entry point that exists on this
            // system is ever bound.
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
                // Length is set before the call, but the out parameter means the struct is passed
                // as output only.
                memoryStatus.Length = (UInt32)(Marshal.SizeOf(memoryStatus));
                GlobalMemoryStatus(out memoryStatus);
				// The 32-bit field caps the reported value at about 4 GB.
				return (long)memoryStatus.AvailPhysical;
			}
		}

		static public long PhysicalTotal
		{
			get
			{
                _MemoryStatus memoryStatus = new _MemoryStatus();
                memoryStatus.Length = (UInt32)(Marshal.SizeOf(memoryStatus));
                GlobalMemoryStatus(out memoryStatus);
                return (long)memoryStatus.TotalPhysical;
			}
		}
	}
}
