/*
 * Kinds of layer pair; Predefined is set to zero, so it is the default, and the later members
 * count up from one.
 */
using Melnotro.PCB.Common.DocumentViews.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public enum LayerPairKind
    {
        Predefined = 0,
        Undefined,
        Assembly,
        Coating,
        ComponentCenter,
        ComponentOutline,
        Courtyard,
        Designator,
        Dimensions,
        GluePoints,
        GoldPlating,
        Value,
        ThreeDimensionalBody,
    }
}
