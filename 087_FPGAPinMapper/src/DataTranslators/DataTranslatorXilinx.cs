/*
 * Translator for the Xilinx Vivado report kind, using FieldMapXilinx. It recognises a header row
 * only if the pin-name header and every non-null multi-meaning header are present. When a shared
 * column is read for a specific kind, it keeps the cell only if the cell contains that kind's
 * keyword.
 */
using System.Collections.Generic;
using System.Linq;
using FPGA.PinMapper.DataTranslators.FieldMaps;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.DataTranslators
{
    public class DataTranslatorXilinx : DataTranslator
    {
        protected override FieldMap FieldMap { get; } = new FieldMapXilinx();

        public override bool RecognizeFields(IEnumerable<string> fieldNames)
        {
            if (!fieldNames.Contains(PinNameFieldName))
            {
                return false;
            }
            // Distinct means a header shared by several kinds is checked only once; kinds mapped
            // to null are left out.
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
                    // These are case-insensitive substring tests; for example, a cell containing
                    // 'clk' in any case passes for Pdc_ClockNetName. A cell with no IO gives null
                    // for Pdc_IoPinType, so IsIoPin reports false for that record.
                    return value.ContainsIgnoreCase("IO") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_VRefPinName:
                    return value.ContainsIgnoreCase("VREF") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_ClockNetName:
                    return value.ContainsIgnoreCase("CLK") ? value : null;
                    
                // Always null here, whatever the cell holds.
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DedicatedPinInfo:
                    return null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_BoundaryScanPinInfo:
                    return null;
                    
                default:
                    return value;
            }
        }
    }
}
