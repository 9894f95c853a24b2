/*
 * A span between a start layer and a stop layer, and either end may be left unset.
 */
namespace Melnotro.LayerStackManager
{
    using System;

    public interface ILayerSpanData
    {
        Guid?   StartLayerId { get; }
        Guid?   StopLayerId { get; }
    }
}
