/*
 * A live layer stack that adds richer Guid-keyed layer, via-span and drill-span lists and its
 * computed layer info.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.Infrastructure.Collections;

    public interface ILayerStack : ILayerStackData
    {
        /// <summary>
        /// These reuse the names of the ILayerStackData collections, so the static type of the
        /// reference decides which collection a call binds to.
        /// </summary>
        IReadOnlyHashedList<Guid, ILayer>           Layers { get; }
        IReadOnlyHashedList<Guid, IViaSpan>         ViaSpans { get; }
        IReadOnlyHashedList<Guid, IDrillSpan>       DrillSpans { get; }

        ILayerStackInfo                             LayerStackInfo { get; }
    }
}
