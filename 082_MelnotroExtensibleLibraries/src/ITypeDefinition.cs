namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Collections.Generic;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Globalization;

    /// <summary>
    /// Inteface for all type definition implementations.
    /// </summary>
    public interface ITypeDefinition
    {
        /// <summary>
        /// Gets the type ID that uniquely identifies this type.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the base type ID.
        /// For base types, this always has the same value as <see cref="Id"/>.
        /// </summary>
        Guid BaseTypeId { get; }

        /// <summary>
        /// Gets if this type is abstract.
        /// An abstract type cannot be instantiated but contains common properties for base types.
        /// </summary>
        bool IsAbstract { get; }

        /// <summary>
        /// Type name of type as it is represented at source.
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// User visible name for this type.
        /// </summary>
        LString DisplayName { get; }

        /// <summary>
        /// User visible name for this type. This name has been adapted to contain any additional ('extended') properties defined for this type's instances.
        /// For example, for a resistor, the properties Resistance and Tolerance will be appended to the name, giving a 'full' name that may be displayed.
        /// </summary>
        string ActualDisplayName { get; }

        /// <summary>
        /// User visible description for this type.
        /// </summary>
        LString Description { get; }

        /// <summary>
        /// Gets the default ordering. This is a general UI ordering hint, i.e. value has no
        /// specific meaning to the Extensible Library Core.
        /// </summary>
        int DefaultOrdering { get; }

        /// <summary>
        /// Gets the properties which are used in <see cref="IEntity.ShortDisplayName"/>.
        /// </summary>
        IEnumerable<string> ShortDisplayNameProperties { get; }

        /// <summary>
        /// Gets the properties which are used in <see cref="IEntity.DisplayName"/>.
        /// </summary>
        IEnumerable<string> DisplayNameProperties { get; }

        /// <summary>
        /// Gets the collection of properties described by this type definition.
        /// </summary>
        IReadOnlyHashedCollection<string, IPropertyDefinition> Properties { get; }
    }
}
