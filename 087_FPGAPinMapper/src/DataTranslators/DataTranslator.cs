/*
 * Reads and interprets cells of a pin-table record by the kind of field asked for, and hands bus
 * and differential-pair recognition to resolver objects. A subclass supplies a FieldMap that turns
 * a field kind into a column header. GetValue(record, kind) looks that header up in the record and
 * reads the cell by its index. For a header shared by several kinds, GetSpecificValue filters the
 * cell. The base class has no map and recognises no headers, so every kind-based lookup on it
 * yields null. Resolvers are virtual properties so that a subclass can swap in its own, as the
 * Altera translator does for net pairs.
 */
using System.Collections.Generic;

using FPGA.PinMapper.DataTranslators.FieldMaps;
using FPGA.PinMapper.DataTranslators.Resolvers;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;

namespace FPGA.PinMapper.DataTranslators
{
    public class DataTranslator
    {
        protected virtual BusResolver BusResolver { get; } = new BusResolver();
        protected virtual NetDiffPairResolver NetDiffPairResolver { get; } = new NetDiffPairResolver();
        protected virtual PinDiffPairResolver PinDiffPairResolver { get; } = new PinDiffPairResolver();

        /// <summary>
        /// Null in the base class, so the null-conditional calls in GetFieldName and
        /// GetMultiMeaningFieldName return null for every kind.
        /// </summary>
        protected virtual FieldMap FieldMap { get; }

        /// <summary>
        /// Decides whether a header row belongs to this translator's report format; the base never
        /// claims one.
        /// </summary>
        public virtual bool RecognizeFields(IEnumerable<string> fieldNames)
        {
            return false;
        }

        public string GetFieldName(Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            return FieldMap?.GetFieldName(fieldKind);
        }

        public string GetMultiMeaningFieldName(Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            return FieldMap?.GetMultiMeaningFieldName(fieldKind);
        }

        public string GetValue(PinTableRecord record, int fieldIndex)
        {
            // Indexes the record's data directly, with no bounds check of its own; the index comes
            // from a PinTableField found by its header.
            return record.Data[fieldIndex];
        }

        public string GetValue(PinTableRecord record, Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            // A single-meaning header wins: if the map has one for this kind, a missing column
            // gives null and the multi-meaning table is not consulted.
            string fieldName = GetFieldName(fieldKind);
            if (!string.IsNullOrEmpty(fieldName))
            {
                PinTableField field = record.GetField(fieldName);
                if (field != null)
                {
                    return GetValue(record, field.FieldIndex);
                }
                return null;
            }
            // Only kinds with no single-meaning header reach here. The cell goes through
            // GetSpecificValue so that a subclass can return null when a shared column's text does
            // not mean this kind; for example, an ISE 'Pin Name' cell read as Pdc_ClockNetName is
            // kept only if it contains CLK.
            fieldName = GetMultiMeaningFieldName(fieldKind);
            if (!string.IsNullOrEmpty(fieldName))
            {
                PinTableField field = record.GetField(fieldName);
                if (field != null)
                {
                    return GetSpecificValue(record, field.FieldIndex, fieldKind);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Default filter: the raw cell is returned unchanged.
        /// </summary>
        public virtual string GetSpecificValue(PinTableRecord record, int fieldIndex,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            return GetValue(record, fieldIndex);
        }

        public void SetValue(PinTableRecord record, int fieldIndex, string value)
        {
            record.Data[fieldIndex] = value;
        }

        private Rt_PinInfo.Interfaces.TPinReportFileFieldKind PinNameFieldKind => Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_PinName;

        private Rt_PinInfo.Interfaces.TPinReportFileFieldKind NetNameFieldKind => Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_NetName;

        public string PinNameFieldName => GetFieldName(PinNameFieldKind);

        public string NetNameFieldName => GetFieldName(NetNameFieldKind);

        public string GetBankNumber(PinTableRecord record)
        {
            return GetValue(record, Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_BankNumber);
        }

        public string GetExternalNetName(PinTableRecord record)
        {
            return GetValue(record, NetNameFieldKind);
        }

        /// <summary>
        /// Hook for converting a value for a given field kind; the base returns the value as given.
        /// </summary>
        public virtual string TranslateValue(string value,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            return value;
        }

        public virtual string ExternalToMelnotroPinName(string externalPinName)
        {
            return externalPinName;
        }

        public bool IsIoPin(PinTableRecord record)
        {
            // True when the IoPinType lookup yields a non-empty string; for a shared column this
            // depends on the subclass filter in GetSpecificValue.
            return !string.IsNullOrEmpty(GetValue(record, Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_IoPinType));
        }

        public virtual bool GetBusAttributesFromExternalNetName(string externalNetName,
            out string busName, out string inBusIndex, out string suffix)
        {
            return BusResolver.GetBusAttributesFromExternalNetName(externalNetName,
                out busName, out inBusIndex, out suffix);
        }

        public virtual bool GetBusAttributesFromMelnotroNetName(string melnotroNetName, PinTableRecord referenceRecord,
            out string busName, out string inBusIndex, out string suffix)
        {
            return BusResolver.GetBusAttributesFromMelnotroNetName(melnotroNetName, referenceRecord,
                out busName, out inBusIndex, out suffix);
        }

        public virtual DifferentialPair TryToCreateNetDiffPair(PinTableRecord record1, PinTableRecord record2)
        {
            return NetDiffPairResolver.TryToCreateDiffPair(record1, record2);
        }

        public virtual DifferentialPair TryToCreatePinDiffPair(PinTableRecord record1, PinTableRecord record2)
        {
            return PinDiffPairResolver.TryToCreateDiffPair(record1, record2);
        }

        public virtual string RebuiltDiffPairNetName(string melnotroNetName, PinTableRecord referenceRecord)
        {
            return NetDiffPairResolver.RebuiltNetName(melnotroNetName, referenceRecord);
        }
    }
}
