/*
 * Combinable character formatting flags; every bit except Normal has an on/off control word pair
 * in RtfTextBuilder.
 */
using System;

namespace MELMELIA.Common
{
    [Flags]
    public enum RtfCharFormat
    {
        Normal        = 0,
        Bold          = 1 << 0,
        Italic        = 1 << 1,
        Shadow        = 1 << 2,
        SmallCaps     = 1 << 3,
        Strikethrough = 1 << 4,
        Subscript     = 1 << 5,
        Superscript   = 1 << 6,
        Underline     = 1 << 7,
    }
}
