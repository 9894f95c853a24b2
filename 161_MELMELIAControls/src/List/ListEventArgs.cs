using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Controls.List
{
    /// <summary>What changed in a list control, for <see cref="ChangedEventHandler"/>.</summary>
    public class ChangedEventArgs : EventArgs
    {
        public ChangedEventArgs(ChangedTypes changedType)
        {
            ChangedType = changedType;
        }

        public ChangedTypes ChangedType { get; }
    }

    /// <summary>The Win32 RECT the theme routines draw into.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
