using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
    /// <summary>Character sets of LOGFONT (the *_CHARSET values).</summary>
    public enum Charset : byte
    {
        ANSI_CHARSET = 0,
        DEFAULT_CHARSET = 1,
        SYMBOL_CHARSET = 2,
        OEM_CHARSET = 255,
    }

    /// <summary>gdi32 functions used to list the installed fonts.</summary>
    public static class Gdi
    {
        public delegate int EnumFontExProc(ref EnumLogFontEx lpelfe, IntPtr lpntme, FontType fontType, int lParam);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateDC(string driver, string device, string output, IntPtr initData);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr dc);

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern bool BitBlt(IntPtr destination, int x, int y, int width, int height, IntPtr source, int sourceX, int sourceY, int rasterOperation);

        /// <summary>How BitBlt combines the source with the destination.</summary>
        public enum TernaryRasterOperations
        {
            SrcCopy = 0x00CC0020,
        }

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        public static extern int EnumFontFamiliesEx(IntPtr dc, IntPtr logFont, EnumFontExProc callback, IntPtr lParam, uint flags);
    }
}
