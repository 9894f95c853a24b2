using System;
using System.IO;

namespace MELMELIA.Common.XJInteger
{
    public delegate string CustomFormatFieldProvider( String fieldName, IntValue value );

    /// <summary>
    /// Width is the field width, Base the numeric radix, and Caps selects upper-case digits.
    /// </summary>
    internal struct IntFormat
    {
        internal bool LeftAlign;
        internal bool ShowPrefix;
        internal bool ZeroPad;
        internal int Width;
        internal int Base;
        internal bool Caps;
    }

    public interface IXJEaseValue
    {
        /// <summary>
        /// Write text bytes to specified stream
        /// </summary>
        void WriteToStream( Stream stream );

        /// <summary>
        /// Return data width in bytes
        /// </summary>
        uint Width { get; }
    }
}
