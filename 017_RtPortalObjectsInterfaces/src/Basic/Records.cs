using System.Runtime.InteropServices;

// Host records of the Basic unit that the parts refer to; fields as the callers use them.
namespace Basic
{
    /// <summary>
    /// A screen point in pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TPoint
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// A rectangle in board/sheet coordinates (TCoord units), Left/Bottom the low corner. Variant
    /// record: x1/y1/x2/y2 and the two corner locations name the same four values.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct TCoordRect
    {
        [FieldOffset(0)] public int Left;
        [FieldOffset(4)] public int Bottom;
        [FieldOffset(8)] public int Right;
        [FieldOffset(12)] public int Top;
        [FieldOffset(0)] public int x1;
        [FieldOffset(4)] public int y1;
        [FieldOffset(8)] public int x2;
        [FieldOffset(12)] public int y2;
        [FieldOffset(0)] public rt_basic.TLocation Location1;
        [FieldOffset(8)] public rt_basic.TLocation Location2;
    }

    /// <summary>
    /// A PCB layer id (variant record). ID holds the whole value; a legacy layer has its TV6_Layer
    /// in the low byte (DEBUG_V6_LAYER) and zero above; the newer form has the index in N/Species and
    /// the layer kind in Flags (Genus = low byte, Family = high byte), e.g. Flags 257 signal layers,
    /// 260 planes, 1024 mechanical layers.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct TV7_Layer
    {
        [FieldOffset(0)] public uint ID;
        [FieldOffset(0)] public uint Ord;
        [FieldOffset(0)] public ushort Species;
        [FieldOffset(0)] public ushort N;
        [FieldOffset(2)] public ushort Flags;
        [FieldOffset(2)] public byte Genus;
        [FieldOffset(3)] public byte Family;
        [FieldOffset(0)] public byte DEBUG_V6_LAYER;
        [FieldOffset(1)] public byte DEBUG_V6_LAYER_VALID_IF_ZERO_1;
        [FieldOffset(2)] public ushort DEBUG_V6_LAYER_VALID_IF_ZERO_2;
    }

    /// <summary>
    /// Delphi TSysCharSet: a packed set of the 256 ANSI characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TSysCharSet
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] RawData;
    }
}
