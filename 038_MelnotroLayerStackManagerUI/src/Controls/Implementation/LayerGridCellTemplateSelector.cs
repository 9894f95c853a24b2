/*
 * Picks resource keys for layer grid cell templates by property. It overrides the base selector
 * for a few properties and falls back to it otherwise. Editable cells get custom templates for the
 * enabled flag, the layer type, Weight and, on surface finish layers, Material. Read-only cells
 * get them only for the enabled flag and the layer type. Checks run in order, so the first match
 * wins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    public class LayerGridCellTemplateSelector : CellTemplateSelector
    {
        /// <summary>
        /// Attached properties are matched by Id, while Weight and Material are matched by property
        /// name, so any entity property with those names qualifies.
        /// </summary>
        protected override ComponentResourceKey SelectEditableTemplateKey(PropertyMetadataEx property, EntityGridRow row)
        {
            if (property.Metadata.Id == LayerGridAttachedProperties.IsEnabledProperty.Id)
            {
                return LayerGridResourceKeys.IsEnabledCellTemplate;
            }
            if (property.Metadata.Id == LayerGridAttachedProperties.TypeIdProperty.Id)
            {
                return LayerGridResourceKeys.LayerTypeCellTemplate;
            }
            if (property.Metadata.PropertyName == "Weight")
            {
                return LayerGridResourceKeys.WeightCellTemplate;
            }
            // Material gets the surface finish template only when the row is a LayerGridRow whose
            // source layer is not null and is a surface finish. Other rows fall through to the
            // base key.
            if (row is LayerGridRow layerTypeRow && layerTypeRow.SourceLayer != null && layerTypeRow.SourceLayer.Type.IsSurfaceFinish() && property.Metadata.PropertyName == "Material")
            {
                return LayerGridResourceKeys.SurfaceFinishMaterialCellTemplate;
            }
            return base.SelectEditableTemplateKey(property, row);
        }

        /// <summary>
        /// Weight and Material have no read-only override, so their read-only cells use the base
        /// selector's key.
        /// </summary>
        protected override ComponentResourceKey SelectReadOnlyTemplateKey(PropertyMetadataEx property, EntityGridRow row)
        {
            if (property.Metadata.Id == LayerGridAttachedProperties.IsEnabledProperty.Id)
            {
                return LayerGridResourceKeys.IsEnabledReadOnlyCellTemplate;
            }
            if (property.Metadata.Id == LayerGridAttachedProperties.TypeIdProperty.Id)
            {
                return LayerGridResourceKeys.LayerTypeReadOnlyCellTemplate;
            }
            return base.SelectReadOnlyTemplateKey(property, row);
        }
    }
}
