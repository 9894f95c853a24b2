/*
 * Converts between six-byte Pascal Real48 values and doubles. Byte 0 holds the exponent with bias
 * 129, the top bit of byte 5 holds the sign, and the rest is mantissa, which is rebiased and
 * shifted into the double layout.
 */
using Melnotro.Sch.Base.Utils;
using System;

namespace Melnotro.Sch.DataModel.Serialization.Types
{
    public static class Real48
    {
        private const long RealBias = 129;
        private const long DoubleBias = 1023;

        public static double FromPascalBytes(this byte[] bytes)
        {
            // An exponent byte of 0 means zero, whatever the other bytes hold.
            if (bytes[0] == 0)
            {
                return 0;
            }

            // Example: byte 0 = 129 gives exponent 129 + 1023 - 129 = 1023, that is 2^0; the 39
            // mantissa bits shift left 13 to fill the top of the 52-bit fraction.
            double num = BitConverter.Int64BitsToDouble(((bytes[5] & 0x80L) << 0x38) | (((bytes[0] + DoubleBias) - RealBias) << 0x34) | ((((bytes[5] & 0x7fL) << 0x20) | ((long)bytes[4] << 0x18) | ((long)bytes[3] << 0x10) | ((long)bytes[2] << 8) | bytes[1]) << 13));
            return num.RoundStd(6);
        }

        public static byte[] ToPascalBytes(this double value)
        {
            var z = new DoubleRec { L = BitConverter.DoubleToInt64Bits(value) };

            long b = ((z.W3 >> 4) & 0x7FF) - DoubleBias + RealBias;
            uint DW1 = (uint)(z.L >> 0x15) & 0x7fffffff;
            Byte DB2 = (byte)((z.DW0 >> 13) & 0xFF);

            // Rounds half up on the 13 dropped bits, carrying into the higher mantissa and into
            // the exponent when the mantissa overflows.
            if ((z.DW0 & 0x1fff) > 0xfff)
            {
                DB2++;
                if (DB2 == 0)
                {
                    DW1++;
                    if (DW1 == 0x80000000)
                    {
                        DW1 = 0x00000000;
                        b++;
                    }
                }
            }

            if ((z.B7 & 0x80) != 0)
                DW1 |= 0x80000000;

            // Values too small for Real48 get exponent 0, which FromPascalBytes reads as zero;
            // values too large throw.
            if (b < 0)
            {
                b = 0;
            }
            else if (b > 255)
                throw new ApplicationException("Failed to cast double to pascal real (overflow).");

            var DW1B = BitConverter.GetBytes(DW1);
            return new byte[] { (byte)b, DB2, DW1B[0], DW1B[1], DW1B[2], DW1B[3] };
        }
    }
}
