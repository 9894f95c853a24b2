/*
 * Overlays one 8-byte block as bytes B0 to B7, 16-bit words W0 to W3, 32-bit DW0 and DW1, and the
 * 64-bit L. Writing any field changes every other field that shares its bytes.
 */
namespace Melnotro.Sch.DataModel.Serialization.Types
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit)]
    internal struct DoubleRec
    {
        /// <summary>
        /// On a little-endian machine, L = 0x0102030405060708 gives B0 = 0x08, W0 = 0x0708 and DW1
        /// = 0x01020304.
        /// </summary>
        [FieldOffset(0)]
        public byte B0;

        [FieldOffset(0)]
        public short W0;

        [FieldOffset(1)]
        public byte B1;

        [FieldOffset(2)]
        public byte B2;

        [FieldOffset(2)]
        public short W1;

        [FieldOffset(4)]
        public int DW1;

        [FieldOffset(3)]
        public byte B3;
        [FieldOffset(4)]
        public byte B4;
        [FieldOffset(4)]
        public short W2;
        [FieldOffset(5)]
        public byte B5;
        [FieldOffset(6)]
        public byte B6;
        [FieldOffset(6)]
        public short W3;
        [FieldOffset(7)]
        public byte B7;
        [FieldOffset(0)]
        public int DW0;
        [FieldOffset(0)]
        public long L;
    }
}
