using Melnotro.ExtensibleLibraries;
using System;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Represents a view models which is intended to be used as a drill spans control's start/stop layer.
    /// </summary>
    public class DrillSpanStartStopLayerViewModel
    {
        public DrillSpanStartStopLayerViewModel(ILayer layer)
        {
            // The layer may be null; such an item stands for "no layer" and shows "None" with a
            // null Id.
            Layer = layer;
        }

        /// <summary>
        /// Gets the associated layer.
        /// </summary>
        public ILayer Layer { get; }

        /// <summary>
        /// Gets the layer's display name.
        /// </summary>
        public string DisplayName => (Layer as IEntity)?.DisplayName ?? "None";

        /// <summary>
        /// Gets the layer's identifier.
        /// </summary>
        public Guid? Id => Layer?.Id;
    }
}
