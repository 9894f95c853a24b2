/*
 * Supplies the same four layer grid attached properties for any type: the enabled flag, layer
 * number, name and type id. Both arguments are ignored.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    public class LayerGridAttachedPropertiesProvider : IAttachedPropertiesProvider
    {
        public IReadOnlyHashedCollection<PropertyId, IAttachedPropertyMetadata> GetAttachedPropertiesForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type)
        {
            // A new collection keyed by each property's Id is built on every call, so no instance
            // is shared between callers.
            return new HashedCollection<PropertyId, IAttachedPropertyMetadata>(ap => ap.Id)
            {
                LayerGridAttachedProperties.IsEnabledProperty,
                LayerGridAttachedProperties.LayerNumberProperty,
                LayerGridAttachedProperties.NameProperty,
                LayerGridAttachedProperties.TypeIdProperty
            };
        }
    }
}
