/*
 * Supplies the visual layout of the layer grid's columns. It has a fixed set of four
 * attached-property visuals keyed by their id. Any other property gets a default visual whose
 * visibility and column position come from where its name sits in the default column list.
 * Properties missing from that list start hidden, and the user can still show them.
 */
namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    using Melnotro.ExtensibleLibraries;
    using Melnotro.ExtensibleLibraries.Wpf;
    using Melnotro.ExtensibleLibraries.Wpf.Implementation;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Validation;
    using System.Collections.Generic;

    public class LayerGridPropertyVisualMetadataProvider : IPropertyVisualMetadataProvider
    {
        public IReadOnlyHashedCollection<PropertyId, IPropertyVisualMetadata> GetPropertiesVisualForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type)
        {
            // The collection is keyed by each visual's Id, and the same four attached-property
            // visuals come back whatever metadata provider and type are passed in.
            return new HashedCollection<PropertyId, IPropertyVisualMetadata>(pv => pv.Id)
                       {
                           LayerGridAttachedPropertiesVisual.IsEnabledPropertyVisual,
                           LayerGridAttachedPropertiesVisual.LayerNumberPropertyVisual,
                           LayerGridAttachedPropertiesVisual.NamePropertyVisual,
                           LayerGridAttachedPropertiesVisual.TypeIdPropertyVisual,
                       };
        }

        public IPropertyVisualMetadata GetDefaultPropertyVisual(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type, IPropertyDefinition propertyDefinition)
        {
            // The column position is the name's index in DefaultColumnSet. For example, the layer
            // number property gets 1 and is visible at position 1. A name that is not in the list
            // gives a negative index, so the column is hidden and has no ordering.
            var ordering = this.DefaultColumnSet.FirstIndexWhere(col => col == propertyDefinition.PropertyName);
            var data = new PropertyVisualMetadata(new PropertyId(type.Id, null, propertyDefinition.PropertyName))
            {
                IsVisible = ordering >= 0,
                CanChangeVisibility = true,
                Ordering = ordering >= 0 ? ordering : (int?)null,
            };
            return data;
        }

        /// <summary>
        /// Derived providers can override this list to change which columns are visible by default
        /// and in what order.
        /// </summary>
        protected virtual IEnumerable<string> DefaultColumnSet { get; } = new[]
        {
            LayerGridAttachedProperties.IsEnabledProperty.PropertyName,
            LayerGridAttachedProperties.LayerNumberProperty.PropertyName,
            LayerGridAttachedProperties.NameProperty.PropertyName,
            LayerGridAttachedProperties.TypeIdProperty.PropertyName,
        };
    }
}
