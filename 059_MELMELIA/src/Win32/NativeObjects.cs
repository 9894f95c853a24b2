using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ReasonContext
    {
        public const int PowerRequestContextVersion = 0;
        public const int FlagSimpleString = 0x00000001;
        public const int FlagDetailedString = 0x00000002;

        public uint Version;
        public uint Flags;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string SimpleReasonString;
        /// <summary>
        /// These pointer-sized fields widen the record beyond the single string pointer so it
        /// covers the larger detailed-string form of the native union.
        /// </summary>
        private readonly IntPtr m_padding1;
        private readonly IntPtr m_padding2;

        public ReasonContext(string reason)
        {
            Version = PowerRequestContextVersion;
            Flags = FlagSimpleString;
            SimpleReasonString = reason;
            m_padding1 = IntPtr.Zero;
            m_padding2 = IntPtr.Zero;
        }
    }

    public struct ScrollInfo
    {
        public uint cbSize;
        public ScrollInfoMask fMask;
        public int nMin;
        public int nMax;
        public uint nPage;
        public int nPos;
        public int nTrackPos;

        /// <summary>
        /// With nMax 100 and nPage 10, this is true once nPos reaches 90. A zero page size always
        /// counts as at the end.
        /// </summary>
        public bool AtEnd             // Am I at the bottom of the scrollbar
            => nPage == 0 || nPos >= nMax - nPage;

        public ScrollInfo(ScrollInfoMask mask)
        {
            this = default(ScrollInfo);
            // cbSize must hold the record size before the record is passed to native code.
            cbSize = (uint)Marshal.SizeOf(this);
            fMask = mask;
        }
    }
}
