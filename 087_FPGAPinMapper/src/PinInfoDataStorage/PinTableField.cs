/*
 * Names one pin-table column and its zero-based position, both fixed at construction.
 */
namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class PinTableField : BaseDataObject
    {
        public PinTableField(string fieldName, int fieldIndex)
        {
            FieldName = fieldName;
            FieldIndex = fieldIndex;
        }

        public string FieldName { get; }
        public int FieldIndex { get; }
    }
}
