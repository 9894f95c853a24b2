/*
 * Translator for the ISE report kind, built on FieldMapIse, where four field kinds share the 'Pin
 * Name' column. Recognising the header row needs the pin-number column and that shared column;
 * GetSpecificValue then decides, by substring, which kinds a given pin-name cell stands for.
 */
using System.Collections.Generic;
using System.Linq;

using FPGA.PinMapper.DataTranslators.FieldMaps;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.DataTranslators
{
    public class DataTranslatorIse : DataTranslator
    {
        protected override FieldMap FieldMap { get; } = new FieldMapIse();

        public override bool RecognizeFields(IEnumerable<string> fieldNames)
        {
            if (!fieldNames.Contains(PinNameFieldName))
            {
                return false;
            }
            // Nulls are skipped because two kinds map to no column. Distinct collapses the four
            // 'Pin Name' entries into one check, so with FieldMapIse the header row needs both
            // 'Pin Number' and 'Pin Name'.
            foreach (string multiMeaningFieldName in FieldMap.MultiMeaningFields.Values.Where(v => v != null).Distinct())
            {
                if (!fieldNames.Contains(multiMeaningFieldName))
                {
                    return false;
                }
            }
            return true;
        }

        public override string GetSpecificValue(PinTableRecord record, int fieldIndex,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            string value = GetValue(record, fieldIndex);
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            switch (fieldKind)
            {
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_IoPinType:
                    // For example, a cell 'IO_L01P_0' is kept for Pdc_IoPinType but gives null for
                    // Pdc_ClockNetName, since it contains IO and no CLK. The test is a substring
                    // one, so any cell containing IO passes.
                    return value.ContainsIgnoreCase("IO") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_VRefPinName:
                    return value.ContainsIgnoreCase("VREF") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_ClockNetName:
                    return value.ContainsIgnoreCase("CLK") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DedicatedPinInfo:
                    // These two kinds never yield a value in this report kind.
                    return null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_BoundaryScanPinInfo:
                    return null;
                    
                default:
                    return value;
            }
        }
    }
}
