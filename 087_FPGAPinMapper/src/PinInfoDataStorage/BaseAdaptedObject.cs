/*
 * Gives every instance one untyped adapter slot, settable only inside this assembly.
 */
namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class BaseAdaptedObject
    {
        object adapter;

        internal object Adapter
        {
            get { return adapter; }
            set { adapter = value; }
        }
    }
}
