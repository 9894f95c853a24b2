/*
 * Empty common base for the pin data types; it carries only the adapter slot.
 */
namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class BaseDataObject : BaseAdaptedObject
    {
    }
}
