/*
 * Lists three order methods: Direct, Reverse and OddEvenSwap.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Comparers
{
    public enum OrderMethod
    {
        Direct,
        Reverse,
        OddEvenSwap
    }
}
