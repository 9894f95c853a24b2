/*
 * Describes a layer as placed in a stack. It carries its identity, thickness, an optional number
 * and a read-only property bag, and it can walk to the layers above and below it.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using System.Collections.Generic;
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;

    public interface ILayer : ILayerData, IEntity
    {
        LayerId                         LayerId { get; }
        LengthValue                     Thickness { get; }
        /// <summary>
        /// Nullable, so a layer may have no number at all.
        /// </summary>
        int?                            LayerNumber { get; }
        IReadOnlyDictionary<String, Object> Properties { get; }

        /// <summary>
        /// All four walkers share the same optional arguments: skipDisabled defaults to false and
        /// filter defaults to null. A call with no arguments therefore uses both defaults; the
        /// singular forms return one layer and the plural forms a sequence.
        /// </summary>
        IEnumerable<ILayer>             GetLayersAbove(bool skipDisabled = false, Func<ILayer, Boolean> filter = null);
        ILayer                          GetLayerAbove(bool skipDisabled = false, Func<ILayer, Boolean> filter = null);
        IEnumerable<ILayer>             GetLayersBelow(bool skipDisabled = false, Func<ILayer, Boolean> filter = null);
        ILayer                          GetLayerBelow(bool skipDisabled = false, Func<ILayer, Boolean> filter = null);
    }
}
