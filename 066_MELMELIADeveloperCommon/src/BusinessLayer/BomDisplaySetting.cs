/*
 * Lists three BOM display choices, each carrying an output-format label, under a UI script type
 * name.
 */
using MELMELIA.Common;
using MELMELIA.TestCode.Ui;

namespace MELMELIA.DeveloperCommon.BusinessLayer {
    [UiScriptType("DisplaySettings")]
    public enum BomDisplaySetting {
        [OutputFormat("BOM Description")]
        BOMDescription,
        [OutputFormat("BOM Value")]
        BOMValue,
        [OutputFormat("None")]
        None
    }
}
