/*
 * Presents one PinTableRecord as an IPinInfo. Reads and writes of values go to the record's
 * indexers, either by field index or by field kind. Field objects and differential-pair objects
 * are returned through the shared adapter cache.
 */
using RT_CommonInterfaces;
using Rt_PinInfo.Interfaces;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    public class PinInfoAdapter : BaseAdapter<PinTableRecord>, IPinInfo
    {
        public PinInfoAdapter(PinTableRecord adaptedObject)
            : base(adaptedObject)
        {
        }

        public int GetIndex()
        {
            return AdaptedObject.Index;
        }

        public int GetFieldCount()
        {
            return AdaptedObject.FieldCount;
        }

        public IPinTableField GetFieldByIndex(int fieldIndex)
        {
            // Has no explicit null check, but a null field from GetField still comes back as null
            // through GetAdapter.
            return AdaptedObject.GetField(fieldIndex).GetAdapter<IPinTableField>();
        }

        public IPinTableField GetFieldByKind(TPinReportFileFieldKind fieldKind)
        {
            var aField = AdaptedObject.GetField(fieldKind);
            return aField != null
                ? aField.GetAdapter<IPinTableField>()
                : null;
        }

        public string GetValueByIndex(int fieldIndex)
        {
            // Reads and writes by index go through the record's int indexer. The kind-based pair
            // below uses the TPinReportFileFieldKind indexer instead.
            return AdaptedObject[fieldIndex];
        }

        public void SetValueByIndex(int fieldIndex, string value)
        {
            AdaptedObject[fieldIndex] = value;
        }

        public string GetValueByKind(TPinReportFileFieldKind fieldKind)
        {
            return AdaptedObject[fieldKind];
        }

        public void SetValueByKind(TPinReportFileFieldKind fieldKind, string value)
        {
            AdaptedObject[fieldKind] = value;
        }

        /// <summary>
        /// The designator is the record's MelnotroPinName, which is distinct from the reported pin
        /// name field.
        /// </summary>
        public string GetDesignator()
        {
            return AdaptedObject.MelnotroPinName;
        }

        /// <summary>
        /// Writes the same MelnotroPinName property that GetDesignator reads.
        /// </summary>
        public void SetDesignator(string value)
        {
            AdaptedObject.MelnotroPinName = value;
        }

        /// <summary>
        /// The net pair and the pin pair are separate properties of the record. Either one may be
        /// null, and null is passed back unchanged.
        /// </summary>
        public IDifferentialPair GetNetDiffPair()
        {
            var aDifPair = AdaptedObject.NetDiffPair;
            return aDifPair != null
                ? aDifPair.GetAdapter<IDifferentialPair>()
                : null;
        }

        public IDifferentialPair GetPinDiffPair()
        {
            var aDifPair = AdaptedObject.PinDiffPair;
            return aDifPair != null
                ? aDifPair.GetAdapter<IDifferentialPair>()
                : null;
        }
    }
}
