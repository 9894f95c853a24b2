using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    internal static class LayerListExtensions
    {
        /// <summary>
        /// Replaces a span's layers by the span mirrored across the middle of the list, in layer
        /// order: with six layers, L1-L2 becomes L5-L6. False, with both left as they were, when
        /// either layer is not in the list.
        /// </summary>
        internal static bool MirrorLayers<TLayer>(this IList<TLayer> layers, ref TLayer startLayer, ref TLayer stopLayer)
        {
            int startIndex = layers.IndexOf(startLayer);
            int stopIndex = layers.IndexOf(stopLayer);
            if (startIndex < 0 || stopIndex < 0)
            {
                return false;
            }

            startLayer = layers[layers.Count - 1 - stopIndex];
            stopLayer = layers[layers.Count - 1 - startIndex];
            return true;
        }
    }
}
