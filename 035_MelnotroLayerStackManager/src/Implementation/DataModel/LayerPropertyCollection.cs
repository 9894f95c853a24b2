/*
 * Keeps a layer's own string-keyed property values as an ObservableDictionary, together with a
 * back-reference to the Layer that owns them.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    internal class LayerPropertyCollection : ObservableDictionary<string, object>
    {
        public LayerPropertyCollection(Layer layer)
        {
            Layer = layer;
        }

        public Layer Layer { get; }
    }

}
