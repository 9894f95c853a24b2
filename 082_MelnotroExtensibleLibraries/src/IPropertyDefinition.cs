namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Collections.Generic;
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Globalization;

    /// <summary>
    /// Inteface for all property definition types.
    /// </summary>
    public interface IPropertyDefinition
    {
        /// <summary>
        /// The canonical name of the property.
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// User visible name for this property.
        /// </summary>
        LString DisplayName { get; }

        /// <summary>
        /// User visible name for this property. This name has been adapted to show appropriate unit, e.g. mm or mil in DimValue name
        /// </summary>
        string ActualDisplayName { get; }

        /// <summary>
        /// User visible description for this property.
        /// </summary>
        LString Description { get; }

        /// <summary>
        /// Gets the default ordering. This is a general UI ordering hint, i.e. value has no specific
        /// meaning to the Extensible Library Core.
        /// </summary>
        int DefaultOrdering { get; }

        /// <summary>
        /// Gets the property type.
        /// This can be a boolean, an enum, a number, a date, a guid or any other type <see cref="System.ComponentModel.TypeDescriptor"/> can handle.
        /// </summary>
        Type PropertyType { get; }

        /// <summary>
        /// Returns true if the property is an enumerated type. In this case <see cref="PropertyType" /> matches the
        /// enumeration type. <see cref="EnumValues" /> return all enumerated types. 
        /// </summary>
        bool IsEnum { get; }

        /// <summary>
        /// Gets the possible enumerated values for this property.
        /// This is only valid if <see cref="IsEnum"/> returns true.
        /// </summary>
        IEnumerable<IEnumValue> EnumValues { get; }

        /// <summary>
        /// Returns true if the property is a collection. The <see cref="PropertyType" /> represents the inner type
        /// of the collection.
        /// </summary>
        bool IsCollection { get; }

        /// <summary>
        /// Returns if the property is a set or a list.
        /// </summary>
        bool IsSet { get; }

        /// <summary>
        /// Returns true if the property is optional. Optional properties can have <see langword="null" /> values.
        /// </summary>
        bool IsOptional { get; }

        /// <summary>
        /// Gets if the property value of entity instances is read-only.
        /// </summary>
        /// <remarks>
        /// Note that this behavior is only enforced by the extensible library core.
        /// Higher level code including the UI must implement this behavior explicitly.
        /// </remarks>
        bool IsReadOnly { get; }

        /// <summary>
        /// Determines if the value of the property allows free text and does not have to match one
        /// of the enum values. In this case <see cref="EnumValues" /> only specify recommended enum
        /// values but not all valid enum values.
        /// </summary>
        /// <returns>
        /// True if the value of the property can contain other values than the ones in
        /// <see cref="EnumValues" />.
        /// </returns>
        bool AllowFreeText { get; }

        /// <summary>
        /// Gets the ID of the extensible type of the property type.
        /// This is only valid if the <see cref="PropertyType"/> is a <see cref="EntityReference"/>.
        /// </summary>
        /// <remarks>
        /// A <see cref="EntityReference"/> can have any type so it does not hold any type
        /// information - you need a <see cref="IPropertyMetadata"/> with this information.
        /// We don't want to store a <see cref="IPropertyMetadata"/> in the property itself because
        /// it would lead to bloated properties (i.e. property definitions).
        /// </remarks>
        Guid? ExtensibleTypeId { get; }

        /// <summary>
        /// Gets the dimension type of dimensional values.
        /// This is only valid if the <see cref="PropertyType"/> is <see cref="DimValue"/>.
        /// </summary>
        Dimension? Dimension { get; }

        /// <summary>
        /// Casts the unit preferences (which usually comes from UI context) to <see cref="IDimUnitPreferences" />
        /// for easy usage in the UI.
        /// </summary>
        IDimUnitPreferences DimUnitPreferences { get; }

        /// <summary>
        /// Min value of the dimensional value.
        /// This is only valid if the <see cref="PropertyType"/> is <see cref="DimValue"/>.
        /// </summary>
        DimValue? MinValue { get; }

        /// <summary>
        /// Max value of the dimensional value.
        /// This is only valid if the <see cref="PropertyType"/> is <see cref="DimValue"/>.
        /// </summary>
        DimValue? MaxValue { get; }

        /// <summary>
        /// Default value of the property definition.
        /// </summary>
        object DefaultValue { get; }
    }
}
