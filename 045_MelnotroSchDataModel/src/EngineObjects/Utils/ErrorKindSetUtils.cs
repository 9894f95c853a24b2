/*
 * Subtracts one error-kind set from another by clearing, byte by byte, every bit of the first
 * set's raw data that is also set in the other's.
 */
using RT_Workspace;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class ErrorKindSetUtils
    {
        public static TErrorKindSet Subtract(this TErrorKindSet value, TErrorKindSet other)
        {
            var source = value.RawData;
            var source2 = other.RawData;
            var array = new byte[source.Length];
            // With unequal lengths the loop is skipped and the result is all zero bytes, sized to
            // the first set.
            if (source.Length == source2.Length)
            {
                for (var i = 0; i < source.Length; ++i) array[i] = (byte) (source[i] & ~source2[i]);
            }

            return new TErrorKindSet {RawData = array};
        }
    }
}
