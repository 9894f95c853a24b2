namespace Melnotro.ExtensibleLibraries
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for a specific <see cref="ITypeMetadata"/> instance.
    /// All properties are read-only.
    /// </summary>
    public interface IEntity : IEntityDefinition
    {
        /// <summary>
        /// Gets the source of the entity.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// The <see cref="EntityReference"/> of this entity instance.
        /// </summary>
        EntityReference Reference { get; }

        /// <summary>
        /// Gets the source <see cref="ITypeMetadata"/> of the entity instance.
        /// </summary>
        ITypeMetadata Type { get; }

        /// <summary>
        /// The parts which are appended to form the short display name of the entity.
        /// The enumeration doesn't contain any potential <see cref="EntityReference"/> objects.
        /// Therefore it doesn't recursively expand the short display names in referenced entities.
        /// </summary>
        IEnumerable<object> ShortDisplayNameParts { get; }

        /// <summary>
        /// The parts which are appended to form the display name of the entity.
        /// The enumeration doesn't contain any potential <see cref="EntityReference"/> objects.
        /// Therefore it doesn't recursively expand the display names in referenced entities.
        /// </summary>
        IEnumerable<object> DisplayNameParts { get; }

        /// <summary>
        /// The composite short display name of the entity.
        /// This string is rebuilt everytime this property is called.
        /// For optimal performance use the <see cref="ShortDisplayNameParts"/> instead to compose the string yourself.
        /// </summary>
        string ShortDisplayName { get; }

        /// <summary>
        /// The composite display name of the entity.
        /// This string is rebuilt everytime this property is called.
        /// For optimal performance use the <see cref="DisplayNameParts"/> instead to compose the string yourself.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets if the <see cref="ITypeMetadata"/> instance is read-only.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Dictionary of properties of type which match the name to its corresponding value.
        /// </summary>
        IReadOnlyDictionary<string, object> Properties { get; }
    }


    /// <summary>
    /// Defines the basic contract for entities.
    /// </summary>
    public interface IEntityDefinition
    {
        /// <summary>
        /// Gets the ID of the entity.
        /// </summary>
        System.Guid Id { get; }

        /// <summary>
        /// Gets the type ID of the entity.
        /// </summary>
        System.Guid TypeId { get; }

        /// <summary>
        /// The revision ID of the entity.
        /// </summary>
        System.Guid RevisionId { get; }

        /// <summary>
        /// The revision date of the entity.
        /// </summary>
        System.DateTime RevisionDate { get; }

        /// <summary>
        /// Dictionary of properties of type which match the name to its corresponding value.
        /// </summary>
        IReadOnlyDictionary<string, object> Properties { get; }
    }
}
