/*
 * Common base for the adapters. It holds the wrapped storage object that each adapter member reads
 * and writes through.
 */
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    public abstract class BaseAdapter<T>
        where T : BaseAdaptedObject
    {
        protected readonly T AdaptedObject;

        internal BaseAdapter(T adaptedObject)
        {
            AdaptedObject = adaptedObject;
        }
    }
}
