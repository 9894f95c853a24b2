/*
 * Bit flags choosing which scroll axes to synchronize; Both combines the two.
 */
using System;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    [Flags]
    public enum ScrollSyncMode
    {
        None,
        Horizontal = 0x1,
        Vertical = 0x2,
        Both = Vertical | Horizontal,
    }
}
