/*
 * Translator for the Altera Quartus report kind, using FieldMapAltera for headers and
 * AlteraNetDiffPairResolver for net pairs. It accepts any header row that contains the pin-name
 * header, strips a PIN_ prefix from external pin names and filters shared columns by keyword.
 */
using System.Collections.Generic;
using System.Linq;

using FPGA.PinMapper.DataTranslators.FieldMaps;
using FPGA.PinMapper.DataTranslators.Resolvers;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.DataTranslators
{
    public class DataTranslatorAltera : DataTranslator
    {
        private const string PinNamePrefix = "PIN_";
        
        protected override FieldMap FieldMap { get; } = new FieldMapAltera();

        protected override NetDiffPairResolver NetDiffPairResolver { get; } = new AlteraNetDiffPairResolver();

        public override bool RecognizeFields(IEnumerable<string> fieldNames)
        {
            return fieldNames.Contains(PinNameFieldName);
        }
        
        public override string ExternalToMelnotroPinName(string externalPinName)
        {
            // StartsWithIgnoreCase lets pin_ match too; for example, PIN_A12 becomes A12, while
            // A12 falls through to the base and comes back unchanged.
            if (externalPinName.StartsWithIgnoreCase(PinNamePrefix))
            {
                return externalPinName.Substring(PinNamePrefix.Length);
            }
            return base.ExternalToMelnotroPinName(externalPinName);
        }

        public override string GetSpecificValue(PinTableRecord record, int fieldIndex,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            string value = GetValue(record, fieldIndex);
            // Empty or null cells are passed back as they are, so the keyword tests below never
            // see them.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            switch (fieldKind)
            {
                // A shared cell counts as this kind only if it contains the keyword. For example,
                // 'Dedicated Clock Input' is kept for Pdc_ClockNetName, while the same cell read
                // as Pdc_IoPinType gives null because it has no I/O.
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_IoPinType:
                    return value.ContainsIgnoreCase("I/O") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_ClockNetName:
                    return value.ContainsIgnoreCase("Dedicated Clock") ? value : null;
                    
                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DedicatedPinInfo:
                    return value.ContainsIgnoreCase("JTAG") || value.ContainsIgnoreCase("Dedicated Program") ? value : null;

                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_VRefPinName:
                    return value.ContainsIgnoreCase("VREF") ? value : null;

                case Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_BoundaryScanPinInfo:
                    return value;

                default:
                    return value;
            }
        }
    }
}
