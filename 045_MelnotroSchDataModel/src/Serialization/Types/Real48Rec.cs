/*
 * Lays out six bytes: the Exponent byte at offset 0, the Low byte at offset 1, and Hi as a 32-bit
 * unsigned value over offsets 2 to 5.
 */
namespace Melnotro.Sch.DataModel.Serialization.Types
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit)]
    internal struct Real48Rec
    {
        [FieldOffset(0)]
        public byte Exponent;
        [FieldOffset(1)]
        public byte Low;
        [FieldOffset(2)]
        public uint Hi;
    }
}
