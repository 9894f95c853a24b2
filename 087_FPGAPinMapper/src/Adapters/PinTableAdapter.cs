/*
 * Adapts a PinTable to IPinTable. Records are exposed as IPinInfo and fields as IPinTableField,
 * each through the shared adapter cache. Records can be reached by index or by pin name. The pin
 * report file path and kind are passed straight through to the table.
 */
using RT_CommonInterfaces;
using Rt_PinInfo.Interfaces;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    public class PinTableAdapter : BaseAdapter<PinTable>, IPinTable
    {
        public PinTableAdapter(PinTable adaptedObject) : base(adaptedObject)
        {
        }

        public int GetFieldCount()
        {
            return AdaptedObject.FieldCount;
        }

        public IPinTableField GetFieldByIndex(int fieldIndex)
        {
            return AdaptedObject.GetField(fieldIndex).GetAdapter<IPinTableField>();
        }

        public IPinTableField GetFieldByKind(TPinReportFileFieldKind fieldKind)
        {
            var aField = AdaptedObject.GetField(fieldKind);
            return aField != null
                ? aField.GetAdapter<IPinTableField>()
                : null;
        }

        /// <summary>
        /// Forwarded to the table with no bookkeeping here, so any pairing or nesting rules with
        /// EndDataUpdate belong to the table.
        /// </summary>
        public void BeginDataUpdate()
        {
            AdaptedObject.BeginDataUpdate();
        }

        public void EndDataUpdate()
        {
            AdaptedObject.EndDataUpdate();
        }

        /// <summary>
        /// Pin infos are the table's records, so this count bounds the index passed to GetPinInfo
        /// and RemovePinInfo.
        /// </summary>
        public int GetPinInfoCount()
        {
            return AdaptedObject.RecordCount;
        }

        public IPinInfo GetPinInfo(int argIndex)
        {
            return AdaptedObject.GetRecord(argIndex).GetAdapter<IPinInfo>();
        }

        public IPinInfo FindPinInfo(string argPinName)
        {
            // Looks up the record by pin name; when nothing matches, the caller gets null.
            var aPinInfo = AdaptedObject.FindRecordByPinName(argPinName);
            return aPinInfo != null
                ? aPinInfo.GetAdapter<IPinInfo>()
                : null;
        }

        public IPinInfo AddPinInfo(string argPinName)
        {
            // The added record is wrapped at once, so the caller receives its IPinInfo.
            return AdaptedObject.AddRecord(argPinName).GetAdapter<IPinInfo>();
        }

        public void RemovePinInfo(int argIndex)
        {
            AdaptedObject.RemoveRecord(argIndex);
        }

        /// <summary>
        /// The interface's pin report file is the table's absolute file name. The setter likewise
        /// passes its argument to the table as an absolute name.
        /// </summary>
        public string GetPinReportFile()
        {
            return AdaptedObject.GetAbsolutePinReportFileName();
        }

        public void SetPinReportFile(string argFileName)
        {
            AdaptedObject.SetAbsolutePinReportFileName(argFileName);
        }

        public TPinReportFileKind GetPinReportFileKind()
        {
            return AdaptedObject.PinReportFileKind;
        }

        public void SetPinReportFileKind(TPinReportFileKind argKind)
        {
            AdaptedObject.PinReportFileKind = argKind;
        }
    }
}
