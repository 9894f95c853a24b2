/*
 * Supplies visual metadata for a type's built-in attached columns. Row number and source are
 * always included, and entity type only when the type has inherited types.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using Melnotro.Infrastructure.Collections;


public class PropertyVisualMetadataProvider : IPropertyVisualMetadataProvider
{
	public IReadOnlyHashedCollection<PropertyId, IPropertyVisualMetadata> GetPropertiesVisualForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type)
	{				
		// Entries are keyed by their Id.
		var metadata = new HashedCollection<PropertyId, IPropertyVisualMetadata>(pv => pv.Id)
		{
			AttachedPropertiesVisual.RowNumberPropertyVisual,
			AttachedPropertiesVisual.SourcePropertyVisual
		};

    if (type.InheritedTypes.Count > 0)
    {
      metadata.Add(AttachedPropertiesVisual.EntityTypePropertyVisual);
    }
    
		return metadata;
	}

	public IPropertyVisualMetadata GetDefaultPropertyVisual(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type, IPropertyDefinition propertyDefinition)
	{			
		// No default visual is supplied for any property; callers always get null.
		return null;
	}
}
}
