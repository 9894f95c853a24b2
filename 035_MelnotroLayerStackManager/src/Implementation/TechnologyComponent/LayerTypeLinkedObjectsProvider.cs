/*
 * Exposes the schema extensions of layer types and layer properties as named linked objects. Each
 * lookup goes to the injected extension provider and wraps the result in a new dictionary. That
 * dictionary holds at most one entry, under a fixed string key, and is empty rather than null when
 * no extension exists.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.LayerSchema;
using System;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Implementation.TechnologyComponent
{
    public class LayerTypeLinkedObjectsProvider : ILinkedObjectsProvider
    {
        public LayerTypeLinkedObjectsProvider(ILayerSchemaExtensionProvider layerSchemaExtensionProvider)
        {
            LayerSchemaExtensionProvider = layerSchemaExtensionProvider;
        }

        private ILayerSchemaExtensionProvider LayerSchemaExtensionProvider { get; }

        public IReadOnlyDictionary<string, object> GetLinkedObjectsForType(Guid typeId)
        {
            var typeLinkedObject = new Dictionary<string, object>();

            // LayerTypeSchemaExtension
            var layerTypeExtension = LayerSchemaExtensionProvider.GetLayerTypeExtension(typeId);
            // When the provider returns null the key stays absent, so callers should test for the
            // key rather than for a null value.
            if(layerTypeExtension != null)
            {
                typeLinkedObject["LayerTypeSchemaExtension"] = layerTypeExtension;
            }

            return typeLinkedObject;
        }

        public IReadOnlyDictionary<string, object> GetLinkedObjectsForProperty(PropertyId propertyId)
        {
            var propertyLinkedObject = new Dictionary<string, object>();

            // LayerPropertySchemaExtension
            var layerPropertyExtension = LayerSchemaExtensionProvider.GetLayerPropertyExtension(propertyId);
            // This follows the same pattern as the type lookup: a missing property extension
            // yields an empty dictionary.
            if (layerPropertyExtension != null)
            {
                propertyLinkedObject["LayerPropertySchemaExtension"] = layerPropertyExtension;
            }

            return propertyLinkedObject;
        }
    }
}
