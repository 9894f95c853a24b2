/*
 * Lists the impedance grid's default columns in order: the enabled flag, layer number, name and
 * type id from the shared attached properties, then plain property names for material, weight,
 * thickness, dielectric constant and copper orientation.
 */
using System.Collections.Generic;
using Melnotro.LayerStackManager.UI.Controls.Implementation;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ImpedanceLayerGridPropertyVisualMetadataProvider : LayerGridPropertyVisualMetadataProvider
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
		    "CopperOrientation"
	    };
	}
}
