/*
 * Gives the drill-span layer grid its default columns by overriding DefaultColumnSet: four names
 * come from LayerGridAttachedProperties, then Material, Weight and Thickness are given as literal
 * strings, in that order.
 */
using System.Collections.Generic;
using Melnotro.LayerStackManager.UI.Controls.Implementation;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpanLayerGridPropertyVisualMetadataProvider : LayerGridPropertyVisualMetadataProvider
    {
        protected override IEnumerable<string> DefaultColumnSet { get; } = new List<string>
        {
            LayerGridAttachedProperties.IsEnabledProperty.PropertyName,
            LayerGridAttachedProperties.LayerNumberProperty.PropertyName,
            LayerGridAttachedProperties.NameProperty.PropertyName,
            LayerGridAttachedProperties.TypeIdProperty.PropertyName,
            "Material",
            "Weight",
            "Thickness",
        };
    }
}
