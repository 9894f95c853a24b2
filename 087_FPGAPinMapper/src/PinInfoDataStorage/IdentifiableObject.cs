/*
 * Data object carrying an integer id fixed at construction.
 */
namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class IdentifiableObject : BaseDataObject
    {
        public IdentifiableObject(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }
}
