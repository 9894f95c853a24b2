namespace Melnotro.ExtensibleLibraries
{
    using System.Collections.Generic;
    using System;
    using Melnotro.Infrastructure.Collections;

    /// <summary>
    /// Interface for a specific <see cref="ITypeDefinition"/> instance.
    /// All properties are read-only.
    /// </summary>
    public interface ITypeMetadata : ITypeDefinition
    {
        /// <summary>
        /// Gets the source of the type metadata.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Gets if the <see cref="ITypeMetadata"/> instance is read-only.
        /// </summary>
        bool IsMetadataReadOnly { get; }

        /// <summary>
        /// Gets the base type or null if this is not derived from another type.
        /// </summary>
        ITypeMetadata BaseType { get; }

        /// <summary>
        /// Returns <see langword="true" /> if the specified type inherits from this type.
        /// </summary>
        /// <param name="typeId">
        /// The type to check.
        /// </param>
        bool IsOfType(Guid typeId);

        /// <summary>
        /// Gets all types which are inherited from this type.
        /// Only the direct child types can be gathered.
        /// If a child type has any child types itself, they are only accessible through the child type's inherited types property.
        /// </summary>
        IReadOnlyHashedCollection<Guid, ITypeMetadata> InheritedTypes { get; }

        /// <summary>
        /// Gets a collection of property names used in <see cref="IEntity.ShortDisplayName"/> in the order they are appended.
        /// This is inherited from base type unless redefined.
        /// </summary>
        IEnumerable<string> ShortDisplayNameProperties { get; }

        /// <summary>
        /// Gets a collection of property names used in <see cref="IEntity.DisplayName"/> in the order they are appended.
        /// This is inherited from base type unless redefined.
        /// </summary>
        IEnumerable<string> DisplayNameProperties { get; }

        /// <summary>
        /// Gets a collection of all properties defined in this type; includes inherited properties.
        /// This collection is ordered by the related property identifier's container type. The value of this ordering corresponds to
        /// the order of the type's inheritance, puting base types earlier in the sequence.
        /// </summary>
        IReadOnlyHashedCollection<PropertyId, IPropertyMetadata> Properties { get; }

        /// <summary>
        /// Gets a collection of all properties defined in this type which are 'default' properties; includes inherited properties.
        /// 'Default' properties are those that will always be included in instances of this type, even if no value is supplied by the implementation. 
        /// Default properties are ordered by their container type and default ordering. This creates an ordering in the same way that <see cref="Properties"/> does,
        /// with a 'secondary' sorting within the base types by default ordering.
        /// </summary>
        IReadOnlyHashedCollection<string, IPropertyMetadata> DefaultProperties { get; }

        /// <summary>
        /// Dictionary of linked objects for this type.
        /// </summary>
        IReadOnlyDictionary<string, object> LinkedObjects { get; }
    }
}
