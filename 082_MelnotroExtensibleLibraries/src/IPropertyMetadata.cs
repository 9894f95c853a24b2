namespace Melnotro.ExtensibleLibraries
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for a specific <see cref="IPropertyDefinition"/> instance.
    /// All properties are read-only.
    /// </summary>
    public interface IPropertyMetadata : IPropertyDefinition
    {
        /// <summary>
        /// Gets the full property ID name including its container typename.
        /// </summary>
        PropertyId Id { get; }

        /// <summary>
        /// Gets the source of the property metadata.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Gets if the <see cref="IPropertyMetadata"/> instance is read-only.
        /// </summary>
        bool IsMetadataReadOnly { get; }

        /// <summary>
        /// Dictionary of linked objects for this property.
        /// </summary>
        IReadOnlyDictionary<string, object> LinkedObjects { get; }
    }
}
