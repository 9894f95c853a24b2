using System;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Builds cursors from raw cursor resource bytes.
    /// </summary>
    public static class EnhancedCursor
    {
        // http://blogs.msdn.com/b/oldnewthing/archive/2004/12/30/344223.aspx
        // RT_CURSOR elements are added to .ANI files by the Windows build tool (AniCur) used by the MSVC
        // resource editor when you import an .ANI file as an RT_CURSOR resource. This build tool adds a
        // resource version of 0x00030000 (the constant RESOURCE_VERSION_3) so that you can still have
        // cross-platform built-in animated cursors. For example, IDC_AppStarting a.k.a. IDC_WAIT (as well
        // as IDC_SIZEALL, IDC_NO, and IDC_ARROW) are such animated cursors. Note that none of the standard
        // shape cursors (e.g. IDC_CROSS) use this resource format version. However, if you write your own
        // .ANI to .CUR converter, make sure to include 0x00030000.
        private const uint CursorResourceFormatVersion3 = 0x00030000;   

        // http://blogs.msdn.com/b/oldnewthing/archive/2010/10/08/10072810.aspx
        public static Cursor CreateCursor(byte[] cursorResource)
        {
            Guard.AgainstNull(cursorResource, nameof(cursorResource));

            // fIcon false reads the bytes as cursor data with a hotspot. The version must match
            // the resource format.
            var iconHandle = User.CreateIconFromResource(cursorResource, (uint)cursorResource.Length, fIcon: false, CursorResourceFormatVersion3);
            // A zero handle means the bytes were rejected, so fail here rather than wrap a null
            // handle.
            if (iconHandle == IntPtr.Zero)
                throw new ArgumentException("Unable to create a Cursor using the supplied byte array.", nameof(cursorResource));

            return new Cursor(iconHandle);
        }
    }
}
