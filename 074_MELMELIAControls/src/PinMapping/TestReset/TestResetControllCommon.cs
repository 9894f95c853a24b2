/*
 * Defines where a new item is inserted, and which kinds of sequence step a fixed-option cell can
 * represent.
 */
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.Controls.PinMapping.TestReset
{
    internal enum NewItemInsert
    {
        AtStart,
        AtEnd,
        BeforeSelectedItem,
        AfterSelectedItem
    }
    /// <summary>
    /// Set and profile steps have no member here; mapping either to an option throws.
    /// </summary>
    internal enum FixedOption
    {
        [EnumString("Sleep")]
        Sleep,
        [EnumString("TMS Reset")]
        TmsReset,
        [EnumString("Function Call")]
        FunctionCall,
        [EnumString("Sequence")]
        Sequence,
        [EnumString("Validate")]
        Validate,
        [EnumString("Select Subchain")]
        SelectSubchain
    }
}
