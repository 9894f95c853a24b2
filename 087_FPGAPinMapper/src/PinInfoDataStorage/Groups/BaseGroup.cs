/*
 * Base for named groups of pin records; the name cannot change after construction.
 */
namespace FPGA.PinMapper.PinInfoDataStorage.Groups
{
    public abstract class BaseGroup : BaseDataObject
    {
        public BaseGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
