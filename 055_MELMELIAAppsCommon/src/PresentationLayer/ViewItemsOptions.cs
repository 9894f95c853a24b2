/*
 * Bit flags choosing which views an item applies to; All sets every bit.
 */
using System;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    [Flags]
    public enum ViewItemsOptions
    {
        None = 0x0,
        Analyser = 0x1,
        Explorer = 0x2,
        SchematicViewer = 0x4,
        LayoutViewer = 0x8,
        All = int.MaxValue
    }
}
