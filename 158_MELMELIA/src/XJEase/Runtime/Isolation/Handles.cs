/*
 * Copies a handle from the current process into another process so that process can use it,
 * turning a failed copy into an IOException.
 */
using System.IO;
using System.Runtime.InteropServices;

using MELMELIA.Win32;

namespace MELMELIA.XJEase.Runtime.Isolation {
	internal static class Handles {
		public static nint DuplicateHandle(nint sourceHandle, nint targetProcess) {
			nint result;
			// With DUPLICATE_SAME_ACCESS the zero access mask is ignored and the copy gets the
			// source's rights; false makes it non-inheritable.
			if (!Kernel.DuplicateHandle(Kernel.GetCurrentProcess(),
			                            sourceHandle,
			                            targetProcess,
			                            out result,
			                            0,
			                            false,
			                            DuplicateOptions.DUPLICATE_SAME_ACCESS)) {
				var error = Marshal.GetLastWin32Error();
				// Reports the Win32 error code in hex, e.g. 5 becomes 0x5.
				throw new IOException(string.Format("Failed to duplicate handle: 0x{0:X}", error));
			}

			return result;
		}
	}
}
