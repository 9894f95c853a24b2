/*
 * Read-only view of a PinTableField as IPinTableField. It gives the field's name and its position
 * in the table's field list.
 */
using RT_CommonInterfaces;
using Rt_PinInfo.Interfaces;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    public class PinTableFieldAdapter : BaseAdapter<PinTableField>, IPinTableField
    {
        public PinTableFieldAdapter(PinTableField adaptedObject) : base(adaptedObject)
        {
        }

        public string GetFieldName()
        {
            return AdaptedObject.FieldName;
        }

        public int GetFieldIndex()
        {
            return AdaptedObject.FieldIndex;
        }
    }
}
