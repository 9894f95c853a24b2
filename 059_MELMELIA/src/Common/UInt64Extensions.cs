/*
 * Bit helpers for ulong masks: isolate the lowest or highest set bit as a one-bit mask, or count
 * set bits; each walks the value a byte at a time, skipping zero bytes in one step.
 */
namespace MELMELIA.Common
{
    using System.Diagnostics;

    internal static class UInt64Extensions
    {
        public static ulong SelectBottomBit(this ulong bits)
        {
            if (bits == 0)
            {
                return 0;
            }

            // Example: 0x0300 has a zero low byte, so mask moves to 0x100, then bit 0 of the next
            // byte is set and 0x100 is returned.
            var mask = 1UL;
            while (bits != 0)
            {
                var b = (byte)(bits & 0xff);
                while (b != 0)
                {
                    if ((b & 1) != 0)
                    {
                        return mask;
                    }

                    b >>= 1;
                    mask <<= 1;
                }
                bits >>= 8;
                mask <<= 8;
            }

            Trace.Fail("SelectBottomBit failed");
            return 0;
        }

        public static ulong SelectTopBit(this ulong bits)
        {
            if (bits == 0)
            {
                return 0;
            }

            // Mirror of SelectBottomBit scanning from the most significant byte:
            // 0x0040000000000000 skips the zero top byte, then returns 0x0040000000000000 after
            // one single-bit shift.
            var mask = 0x8000000000000000UL;
            while (bits != 0)
            {
                var b = (byte)((bits & 0xff00000000000000UL) >> (8 * 7));
                while (b != 0)
                {
                    if ((b & 0x80) != 0)
                    {
                        return mask;
                    }

                    b <<= 1;
                    mask >>= 1;
                }
                bits <<= 8;
                mask >>= 8;
            }

            Trace.Fail("SelectTopBit failed");
            return 0;
        }

        public static int CountBits(this ulong bits)
        {
            // Zero input returns 0; for example 0xF0F has 8 set bits.
            var count = 0;
            while (bits != 0)
            {
                var bit = (byte)(bits & 0xff);
                while (bit != 0)
                {
                    if ((bit & 1) != 0)
                    {
                        ++count;
                    }

                    bit >>= 1;
                }

                bits >>= 8;
            }

            return count;
        }
    }
}
