namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Provides extension methods for <see cref="ulong"/> objects.
    /// </summary>
    internal static class UInt64Extensions
    {
        /// <summary>
        /// Calculates the minimum required value width, in bits, to hold the given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The value to check.</param>
        public static unsafe uint GetValueWidth(this ulong value)
        {
            // Reads the value's bytes in memory order, so index 7 is the most significant byte
            // only on little-endian hardware.
            byte* bytes = (byte*)(&value);

            int index;

            for (index = 7; index >= 0; index--)
            {
                if (bytes[index] != 0)
                    break;
            }

            // Zero still needs one bit.
            if (index < 0)
                // value is 0
                return 1;

            // Finds the highest set bit in the top nonzero byte: for 0x1FF that byte is index 1
            // with bit 0 set, giving 0 + 1 + 8 = 9.
            for (int mask = 7; mask >= 0; mask--)
            {
                if ((bytes[index] & (1 << mask)) != 0)
                    return (uint)(mask + 1 + (index * 8));
            }

            return 0;
        }
    }
}
