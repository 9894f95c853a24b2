/*
 * Hash-combining and color-conversion utilities. DocumentInfo and ProjectInfo compute their hash
 * codes with the generic GetHashCode.
 */
using System.Drawing;
using System.Collections.Generic;

namespace Melnotro.Comments.Helpers
{
    internal static class Helper
    {
        /// <summary>
        /// + binds tighter than ^, so this is (h1*33)^h2. For example, h1=1 and h2=2 gives 33^2=35.
        /// </summary>
        internal static int CombineHashCodes(int h1, int h2) => (h1 << 5) + h1 ^ h2;

        /// <summary>
        /// Needs at least one code, because codes[0] is read unconditionally. The codes are folded
        /// left to right.
        /// </summary>
        internal static int CombineHashCodes(params int[] codes)
        {
            var result = codes[0];
            for (var i = 1; i < codes.Length; ++i)
                result = CombineHashCodes(result, codes[i]);
            return result;
        }

        internal static int GetHashCode<T>(T t) => EqualityComparer<T>.Default.GetHashCode(t);

        internal static int CombineHashCodes<T1, T2, T3>(T1 t1, T2 t2, T3 t3) => CombineHashCodes(GetHashCode(t1), GetHashCode(t2), GetHashCode(t3));

        /// <summary>
        /// Packs R into the low byte, G into the next byte and B into the third. For example, R=1,
        /// G=2, B=3 gives 1+512+196608=197121 (0x030201).
        /// </summary>
        internal static uint ToDelphiColor(this Color color) => color.R + 256U * color.G + 256U * 256 * color.B;

        /// <summary>
        /// Reverses ToDelphiColor by taking bytes 0, 1 and 2 as R, G and B. FromArgb with three
        /// arguments gives an alpha of 255.
        /// </summary>
        internal static Color FromDelphiColor(uint value)
        {
            var intValue = (int)value;
            return Color.FromArgb(intValue & 0xFF, (intValue >> 8) & 0xFF, (intValue >> 16) & 0xFF);
        }
    }
}
