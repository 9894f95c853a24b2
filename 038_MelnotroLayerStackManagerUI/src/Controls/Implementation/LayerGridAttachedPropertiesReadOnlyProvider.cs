/*
 * Supplies layer number, name and type id as attached properties for any type, ignoring both
 * arguments. It is the same set as LayerGridAttachedPropertiesProvider without IsEnabledProperty.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    public class LayerGridAttachedPropertiesReadOnlyProvider : IAttachedPropertiesProvider
    {
        public IReadOnlyHashedCollection<PropertyId, IAttachedPropertyMetadata> GetAttachedPropertiesForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type)
        {
            // Entries are keyed by each property's Id, and a new collection is built on every
            // call.
            return new HashedCollection<PropertyId, IAttachedPropertyMetadata>(ap => ap.Id)
            {
                LayerGridAttachedProperties.LayerNumberProperty,
                LayerGridAttachedProperties.NameProperty,
                LayerGridAttachedProperties.TypeIdProperty
            };
        }
    }
}
