/*
 * Maps field kinds to report column headers in two tables: one where a column means a single kind,
 * and an optional one where several kinds share a column. Both lookups return null for a kind that
 * is absent or mapped to null.
 */
using System.Collections.Generic;


namespace FPGA.PinMapper.DataTranslators.FieldMaps
{
    public abstract class FieldMap
    {
        public abstract IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> SingleMeaningFields { get; }

        public string GetFieldName(Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            return SingleMeaningFields.TryGetValue(fieldKind, out string result) ? result : null;
        }

        public virtual IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> MultiMeaningFields { get; } = null;

        public string GetMultiMeaningFieldName(Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            if (MultiMeaningFields == null)
            {
                return null;
            }
            return MultiMeaningFields.TryGetValue(fieldKind, out string result) ? result : null;
        }
    }
}
