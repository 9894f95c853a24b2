/*
 * The stored form of one layer stack: identity, an optional template link, type, flags, and
 * Guid-keyed lists of layer, via-span and drill-span data. Only the symmetry and
 * library-compliance flags can be set; everything else is read-only.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.Infrastructure.Collections;

    public interface ILayerStackData
    {
        Guid                                    Id { get; }
        /// <summary>
        /// Nullable, so a stack need not be linked to a template.
        /// </summary>
        Guid?                                   TemplateId { get; }
        String                                  Name { get; }
        /// <summary>
        /// LayerStackType has only two distinct values, BoardLayerStack and BoardRegionLayerStack;
        /// names such as Board or Component are aliases of them.
        /// </summary>
        LayerStackType                          Type { get; }
        Boolean                                 IsSymmetric { get; set; }
        Boolean                                 LibraryCompliance { get; set; }
        Boolean                                 IsFlex { get; }
        Boolean                                 IsManaged { get; }

        IReadOnlyHashedList<Guid, ILayerData>    Layers { get; }
        IReadOnlyHashedList<Guid, IViaSpanData> ViaSpans { get; }
        IReadOnlyHashedList<Guid, IDrillSpanData> DrillSpans { get; }
    }
}
