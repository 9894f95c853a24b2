using System;
using System.Collections.Generic;
using Melnotro.LayerStackManager.UI.Controls.Implementation;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Provides the visual metadata of the layer grid used for via spans.
    /// </summary>
    public class ViaSpanLayerGridPropertyVisualMetadataProvider
        : LayerGridPropertyVisualMetadataProvider
    {
        /// <summary>
        /// Gets the default column set. 
        /// </summary>
        protected override IEnumerable<String> DefaultColumnSet { get; } =
            new String[]
            {
                LayerGridAttachedProperties.IsEnabledProperty.PropertyName,
                LayerGridAttachedProperties.NameProperty.PropertyName,
                LayerGridAttachedProperties.LayerNumberProperty.PropertyName,
                LayerGridAttachedProperties.TypeIdProperty.PropertyName,
                nameof(ILayer.Thickness)
            };
    }
}
