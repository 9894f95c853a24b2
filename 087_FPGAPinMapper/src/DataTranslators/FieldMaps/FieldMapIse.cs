/*
 * Holds the column headers of the ISE report. Six kinds each own a column, while Pdc_DisplayName,
 * Pdc_IoPinType, Pdc_VRefPinName and Pdc_ClockNetName all read the 'Pin Name' column and are told
 * apart later by the translator's GetSpecificValue.
 */
using System.Collections.Generic;


namespace FPGA.PinMapper.DataTranslators.FieldMaps
{
    /// <summary>
    /// FieldMap for pin reports exported by the Xilinx ISE tool.
    /// </summary>
    public class FieldMapIse : FieldMap
    {
        public override IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> SingleMeaningFields
            { get; } =
                     new Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>()
                     {
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_PinName, "Pin Number" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_NetName, "Signal Name" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_BankNumber, "IO Bank Number" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_IoStandard, "IO Standard" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_SlewRate, "Slew Rate" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_Drive, "Drive (mA)" },
                     };

        /// <summary>
        /// Pdc_DedicatedPinInfo and Pdc_BoundaryScanPinInfo are listed with null, so
        /// GetMultiMeaningFieldName returns null for them and DataTranslator.GetValue yields null.
        /// DataTranslatorIse.RecognizeFields skips the nulls, so only 'Pin Name' is required from
        /// this table. No kind here also appears among the single-meaning entries, which would
        /// otherwise take precedence.
        /// </summary>
        public override IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> MultiMeaningFields
            { get; } =
                     new Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>()
                     {
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DisplayName, "Pin Name" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_IoPinType, "Pin Name" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_VRefPinName, "Pin Name" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_ClockNetName, "Pin Name" },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DedicatedPinInfo, null },
                         { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_BoundaryScanPinInfo, null },
                     };
    }
}
