using System;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// One choice of the grid's insert-layer menus: a layer type the selected stack can take. Its
    /// id is the parameter of the grid's insert commands.
    /// </summary>
    public class InsertLayerItem
    {
        public InsertLayerItem(LayerGrid grid, ITypeMetadata layerType)
        {
            Grid = grid;
            LayerType = layerType;
        }

        public LayerGrid Grid { get; }

        public ITypeMetadata LayerType { get; }

        public Guid LayerTypeId => LayerType.Id;

        public string DisplayName => LayerType.ActualDisplayName;
    }
}
