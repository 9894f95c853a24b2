/*
 * Treats a CTDebugLevel as a bit field: the lower 30 bits hold a verbosity level and the top two
 * bits are separate flags. Verbosity reads the level, Modify changes the level and either flag
 * independently, and Pack wraps the whole value in an IntValue.
 */
using MELMELIA.Common.XJInteger;

namespace MELMELIA.ConnectionTest
{
    public static class CTDebugLevelExtensions
    {
        public static CTDebugLevel Verbosity(this CTDebugLevel value)
        {
            // Clears bits 31 and 30, so a value with both high bits set and 5 in the low bits
            // yields 5.
            return value & (CTDebugLevel)0b00111111111111111111111111111111;
        }

        /// <summary>
        /// Each argument left null keeps that part of existingValue, so a call with no arguments
        /// returns the input unchanged.
        /// </summary>
        public static CTDebugLevel Modify(this CTDebugLevel existingValue, CTDebugLevel? verbosity = null, bool? suppressProgressOutput = null, bool? reduceTestFixtureData = null)
        {
            var temp = existingValue;

            if (verbosity.HasValue)
            {
                // Bits outside AllFlags are dropped from the old value before the new verbosity is
                // ORed in.
                temp &= CTDebugLevel.AllFlags;
                temp |= verbosity.Value;
            }
            if (suppressProgressOutput.HasValue)
            {
                if (suppressProgressOutput.Value)
                {
                    temp |= CTDebugLevel.SuppressProgressOutput;
                }
                else
                {
                    // Clears only bit 31, leaving bit 30 and the level untouched.
                    temp &= (CTDebugLevel)0b01111111111111111111111111111111;
                }
            }
            if (reduceTestFixtureData.HasValue)
            {
                if (reduceTestFixtureData.Value)
                {
                    temp |= CTDebugLevel.ReduceTestFixtureData;
                }
                else
                {
                    // Clears only bit 30.
                    temp &= (CTDebugLevel)0b10111111111111111111111111111111;
                }
            }

            return temp;
        }

        public static IntValue Pack(this CTDebugLevel value)
        {
            // The uint cast carries all 32 bits, high flag bits included, into the packed value.
            return new IntValue((uint)value);
        }
    }
}
