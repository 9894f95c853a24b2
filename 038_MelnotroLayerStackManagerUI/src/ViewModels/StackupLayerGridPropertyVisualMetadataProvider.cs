/*
 * Supplies the columns the stackup layer grid uses by default. It lists four names taken from the
 * grid's attached properties, followed by six property names given as plain strings, from Material
 * to Description.
 */
using System.Collections.Generic;
using Melnotro.LayerStackManager.UI.Controls.Implementation;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class StackupLayerGridPropertyVisualMetadataProvider : LayerGridPropertyVisualMetadataProvider
    {
        protected override IEnumerable<string> DefaultColumnSet { get; } = new[]
        {
            LayerGridAttachedProperties.IsEnabledProperty.PropertyName,
            LayerGridAttachedProperties.LayerNumberProperty.PropertyName,
            LayerGridAttachedProperties.NameProperty.PropertyName,
            LayerGridAttachedProperties.TypeIdProperty.PropertyName,
            "Material",
            "Weight",
            "Thickness",
            "DielectricConstant",
            "LossTangent",
            "Description"
        };
    }
}
