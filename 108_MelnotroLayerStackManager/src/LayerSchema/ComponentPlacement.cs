/*
 * Enumerates component placement on a layer, each value described for display; the trailing names
 * are aliases for the same three values 0, 1, 2.
 */
using System.ComponentModel;
using Melnotro.Infrastructure;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public enum ComponentPlacement
    {
        [Description("Not allowed")]
        None,
        [Description("Top")]
        BodyUp,
        [Description("Bottom")]
        BodyDown,

        // Other names the callers use for the same values.
        Top = BodyUp,
        TopAndBottom = BodyUp,
        Bottom = BodyDown,
        Back = BodyDown,
        OuterMaster = BodyUp,
    }
}
