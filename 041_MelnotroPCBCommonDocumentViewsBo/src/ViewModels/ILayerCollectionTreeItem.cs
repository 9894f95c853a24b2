/*
 * Defines four collection categories and a tree item that exposes its category, its layers and an
 * integer snapshot of the whole collection.
 */
using Melnotro.PCB.Common.DocumentViews;
using System.Collections.Generic;


namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public enum CollectionType
    {
        SignalLayer,
        ComponentLayer,
        MechanicalLayer,
        OtherLayer
    }

    public interface ILayerCollectionTreeItem
    {
        CollectionType CollectionType { get; }

        IEnumerable<ILayerTreeItem> Layers { get; }

        int GetLayerCollectionSnapshot();
    }
}
