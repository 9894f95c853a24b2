namespace Melnotro.ExtensibleLibraries
{
    using System;

    /// <summary>
    /// Interface for source definition.
    /// </summary>
    public interface ISourceDefinition
    {
        /// <summary>
        /// Gets the name of the source definition.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the URI of the source definition.
        /// </summary>
        Uri Uri { get; }

        /// <summary>
        /// Gets if the source definition is read-only.
        /// </summary>
        bool IsReadOnly { get; }
    }
}
