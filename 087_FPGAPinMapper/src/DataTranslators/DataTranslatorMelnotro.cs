/*
 * Translator for the Melnotro report kind. It accepts a header row that contains the pin-name
 * header and exposes two extra header names from FieldMapMelnotro. When values are translated, it
 * turns three flag-like field kinds into True/False text.
 */
using System.Collections.Generic;
using System.Linq;

using FPGA.PinMapper.DataTranslators.FieldMaps;
using FPGA.PinMapper.Helpers;


namespace FPGA.PinMapper.DataTranslators
{
    public class DataTranslatorMelnotro : DataTranslator
    {
        protected override FieldMap FieldMap { get; } = new FieldMapMelnotro();

        public override bool RecognizeFields(IEnumerable<string> fieldNames)
        {
            return fieldNames.Contains(PinNameFieldName);
        }

        /// <summary>
        /// The cast holds because FieldMap is always a FieldMapMelnotro here.
        /// </summary>
        private FieldMapMelnotro MelnotroFieldMap => (FieldMapMelnotro)FieldMap;

        public string DisplayNameFieldName => MelnotroFieldMap.DisplayNameFieldName;

        public string BusFieldName => MelnotroFieldMap.BusFieldName;

        /// <summary>
        /// Kinds whose value is written as a flag rather than copied.
        /// </summary>
        private static Rt_PinInfo.Interfaces.TPinReportFileFieldKind[] BoolFields { get; } =
        {
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_IoPinType,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_VRefPinName,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_ClockNetName
        };

        public override string TranslateValue(string value,
            Rt_PinInfo.Interfaces.TPinReportFileFieldKind fieldKind)
        {
            if (fieldKind.InSet(BoolFields))
            {
                // bool.ToString gives 'True' or 'False': an empty or null value becomes 'False',
                // and any other text, for example 'VREF', becomes 'True'.
                return (!string.IsNullOrEmpty(value)).ToString();
            }
            return base.TranslateValue(value, fieldKind);
        }
    }
}
