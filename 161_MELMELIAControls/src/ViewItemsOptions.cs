using System;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Flags that can be combined; All sets every view bit, 0b_1111.
    /// </summary>
    [Flags]
    public enum ViewItemsOptions
    {
        None           = 0b_0000,
        Analyser       = 0b_0001,
        Explorer       = 0b_0010,
        SchematicViewer = 0b_0100,
        LayoutViewer   = 0b_1000,
        All            = 0b_1111,
        // The developer application's views of a device's logic and test definitions.
        Logic          = 0b_1_0000,
        Test           = 0b_10_0000,
        // Clipboard entries of an earlier generation of the view items (the constant pins screen asks for them); the
        // view items built put no entries in for these.
        CopyHyperlink      = 0b_100_0000,
        CopyPinName        = 0b_1000_0000,
        CopyNetName        = 0b_1_0000_0000,
        ClipboardSeparator = 0b_10_0000_0000,
        // The layout viewer's display-theme entry and its selectors' accessible-devices state, which it leaves out
        // or asks for; the view items built put no entries in for these either.
        DisplayThemeMenuItem   = 0b_100_0000_0000,
        AccessibleDevicesState = 0b_1000_0000_0000,
    }
}
