/*
 * A via span placed in a stack: its id plus nullable lengths counted in all layers and in electric
 * layers.
 */
namespace Melnotro.LayerStackManager
{
    using System;

    public interface IViaSpan : IViaSpanData, ILayerSpanData
    {
        ViaSpanId   ViaSpanId { get; }
        Int32?      LayerSpanLength { get; }
        Int32?      ElectricLayerSpanLength { get; }
    }
}
