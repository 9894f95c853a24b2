/*
 * Picks a default layer stack from a collection, preferring a Design-type stack over any other.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public static class DataModelHelper
    {
        public static TLayerStack GetDefaultStack<TLayerStack>(this IEnumerable<TLayerStack> layerStacks)
            where TLayerStack : ILayerStackData
        {
            // The sort is stable, so input order holds within each group; an empty sequence yields
            // default.
            return layerStacks.OrderBy(s => s.Type == LayerStackType.Design ? 0 : 1).FirstOrDefault();
        }
    }
}
