/*
 * Enumerates whether copper lies above or below, each with a display description. Every later name
 * is an alias equal to Above (0) or Below (1), so a switch or comparison cannot tell an alias from
 * its base value.
 */
using System.ComponentModel;
using Melnotro.Infrastructure;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public enum CopperOrientation
    {
        [Description("Above")]
        Above,
        [Description("Below")]
        Below,

        // Other names the callers use for the same values.
        Top = Above,
        Up = Above,
        CopperUp = Above,
        Type1 = Above,
        TopComponentSide = Above,
        Bottom = Below,
        Down = Below,
        CopperDown = Below,
        Type2 = Below,
        BotComponentSide = Below,
        DrilledHoles = Above,
        OppositeSideWhenSeen = Below,
        Microstrip = Above,
        InvertedMicrostrip = Below,
        Inverted = Below,
        DirectInverseGlass = Above,
        LowerSide = Below,
        HigherSide = Above,
    }
}
