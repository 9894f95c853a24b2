/*
 * Kinds of fixed step offered for a test reset. Each EnumString attribute gives the member's
 * display text, such as "TMS Reset" for TmsReset.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap.TestReset
{
    enum FixedOption
    {
        [EnumString("Sleep")] Sleep,
        [EnumString("TMS Reset")] TmsReset,
        [EnumString("Function Call")] FunctionCall,
        [EnumString("Sequence")] Sequence,
        [EnumString("Validate")] Validate,
        [EnumString("Safe Bitstream")] SafeBitstream,
        [EnumString("Select Subchain")] SelectSubchain
    }
}
