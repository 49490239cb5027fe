/*
 * Reports the total size and the free space, in bytes, of a disk volume through the native disk
 * free-space call. Each property queries on its own. It derives a root path from the running
 * assembly's location, uses the CoreDll import on Windows CE or the Kernel32 import elsewhere, and
 * returns one of the three counts the call writes. Nothing is cached, so every read makes a fresh
 * native call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    internal class DiskStatus
    {

        /// <summary>
        /// Windows CE exports the function from CoreDll without the W suffix, and it is called only
        /// when the platform is WinCE.
        /// </summary>
        private class DiskStatusWinCE
        {
            [DllImport("CoreDll.dll")]
            public static extern bool GetDiskFreeSpaceEx(
                [MarshalAs(UnmanagedType.LPWStr)] string lpDirectoryName,
                ref ulong lpFreeBytesAvailable,
                ref ulong lpTotalNumberOfBytes,
                ref ulong lpTotalNumberOfFreeBytes);
        }

        private class DiskStatusWin32
        {
            [DllImport("Kernel32.dll")]
            public static extern bool GetDiskFreeSpaceExW(
                [MarshalAs(UnmanagedType.LPWStr)] string lpDirectoryName,
                ref ulong lpFreeBytesAvailable,
                ref ulong lpTotalNumberOfBytes,
                ref ulong lpTotalNumberOfFreeBytes);
        }


		static public ulong Free
		{
			get
			{
				string szPath = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
				szPath = Path.GetDirectoryName(szPath);
				// Keeps everything up to and including the first backslash, so C:\App\bin becomes
				// C:\. A path with no backslash is passed on unchanged.
				if (szPath.IndexOf('\\') != -1)
					szPath = szPath.Substring(0, szPath.IndexOf('\\') + 1);

                ulong freeBytesAvailable = 0;
                ulong totalNumberOfBytes = 0;
                ulong totalNumberOfFreeBytes = 0;
				
				// On CE the computed path is not used and null is passed as the directory.
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
					DiskStatusWinCE.GetDiskFreeSpaceEx(null,
                        ref freeBytesAvailable,
                        ref totalNumberOfBytes,
                        ref totalNumberOfFreeBytes);
				else
					DiskStatusWin32.GetDiskFreeSpaceExW(szPath,
                        ref freeBytesAvailable,
                        ref totalNumberOfBytes,
                        ref totalNumberOfFreeBytes);

				// Returns the total free bytes of the volume rather than the count available to
				// the caller. If the call writes nothing, the zero start value comes back.
				return totalNumberOfFreeBytes;
			}
		}

        static public ulong Total
        {
            get
            {
                string szPath = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
                szPath = Path.GetDirectoryName(szPath);
                if (szPath.IndexOf('\\') != -1)
                    szPath = szPath.Substring(0, szPath.IndexOf('\\') + 1);

                ulong freeBytesAvailable = 0;
                ulong totalNumberOfBytes = 0;
                ulong totalNumberOfFreeBytes = 0;
				
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                    DiskStatusWinCE.GetDiskFreeSpaceEx(null,
                        ref freeBytesAvailable,
                        ref totalNumberOfBytes,
                        ref totalNumberOfFreeBytes);
                else
                    DiskStatusWin32.GetDiskFreeSpaceExW(szPath,
                        ref freeBytesAvailable,
                        ref totalNumberOfBytes,
                        ref totalNumberOfFreeBytes);
				
                return totalNumberOfBytes;
			}
		}
	}
}
