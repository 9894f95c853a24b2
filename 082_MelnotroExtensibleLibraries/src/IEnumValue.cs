namespace Melnotro.ExtensibleLibraries
{
    using System;
    using Melnotro.Infrastructure.Globalization;

    /// <summary>
    /// Interface for <see cref="System.Enum"/> type value and its meta data.
    /// </summary>
    public interface IEnumValue
    {
        /// <summary>
        /// Value of the <see cref="System.Enum"/> type.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Display name of the <see cref="System.Enum"/> value.
        /// </summary>
        LString DisplayName { get; }

        /// <summary>
        /// Description of the <see cref="System.Enum"/> value.
        /// </summary>
        LString Description { get; }

        /// <summary>
        /// Default UI ordering hint of the <see cref="System.Enum"/> value.
        /// </summary>
        int DefaultOrdering { get; }
    }
}
