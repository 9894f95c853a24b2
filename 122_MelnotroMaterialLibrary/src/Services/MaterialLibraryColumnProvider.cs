using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.MaterialLibrary.Services
{
    /// <summary>The material grids' columns: the type's properties of every material type, by name.</summary>
    public class MaterialLibraryColumnProvider : ColumnsProvider
    {
    }

    /// <summary>
    /// The columns the material grids add: the row number and the library a material comes from,
    /// and its type where the type has sub-types.
    /// </summary>
    public class AttachedPropertiesProvider : IAttachedPropertiesProvider
    {
        public IReadOnlyHashedCollection<PropertyId, IAttachedPropertyMetadata> GetAttachedPropertiesForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type)
        {
            var properties = new HashedCollection<PropertyId, IAttachedPropertyMetadata>(p => p.Id)
            {
                AttachedProperties.RowNumberProperty,
                AttachedProperties.SourceProperty
            };
            if (type.InheritedTypes.Count > 0)
            {
                properties.Add(AttachedProperties.EntityTypeProperty);
            }
            return properties;
        }
    }
}
