/*
 * Atomically increments and returns the counter, so the first id is initialValue plus one; a seed
 * of 5 yields 6.
 */
using System.Threading;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    internal class IdGenerator
    {
        private int currentValue;

        internal IdGenerator(int initialValue)
        {
            currentValue = initialValue;
        }

        internal int GenId()
        {
            return Interlocked.Increment(ref currentValue);
        }
    }
}
