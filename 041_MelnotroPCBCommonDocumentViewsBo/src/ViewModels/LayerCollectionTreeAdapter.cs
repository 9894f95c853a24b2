/*
 * Base for the tree adapters that expose a layer collection with its kind, plus a snapshot number
 * that folds in each layer's own snapshot in order.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public abstract class LayerCollectionTreeAdapter
        : NotifyPropertyBase, ILayerCollectionTreeItem
    {
        public CollectionType CollectionType { get; protected set; }

        public IEnumerable<ILayerTreeItem> Layers { get; protected set; }

        public int GetLayerCollectionSnapshot()
        {
            var currentHash = this.GetHashCode();
            var layers = Layers ?? Enumerable.Empty<ILayerTreeItem>();
            // Multiplication binds before XOR: seed 1 with snapshots 2 then 3 gives 397^2=399,
            // then 158403^3=158400.
            return layers.Aggregate(currentHash, (current, layer) => current * 397 ^ layer.GetItemSnapshot());
        }
    }
}
