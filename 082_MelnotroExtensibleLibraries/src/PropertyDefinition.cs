namespace Melnotro.ExtensibleLibraries
{
    using System;
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Globalization;
    using System.Collections.Generic;

    /// <summary>
    /// Mutable property definition. The Dimension seen through IPropertyDefinition can differ from
    /// the public Dimension property.
    /// </summary>
    public class PropertyDefinition : IPropertyDefinition
    {
        public string PropertyName { get; set; }

        public LString DisplayName { get; set; }

        public string ActualDisplayName => (string)this.GetActualDisplayName();

        public LString Description { get; set; }

        public int DefaultOrdering { get; set; }

        public Type PropertyType { get; set; }

        public bool IsEnum { get; set; }

        /// <summary>
        /// Initialized empty so callers can add values without a null check.
        /// </summary>
        public List<IEnumValue> EnumValues { get; set; } = new List<IEnumValue>();

        /// <summary>
        /// Identifies whether this property value is a collection or a multi-set (depending on <see cref="IsSet"/>).
        /// </summary>
        public bool IsCollection { get; set; }

        /// <summary>
        /// Identifies whether this property value is a set (in the mathematical sense) or a multi-set.
        /// This value is only valid if <see cref="IsCollection"/> is set to <c>true</c>.
        /// </summary>
        public bool IsSet { get; set; }

        public bool IsOptional { get; set; }

        public bool IsReadOnly { get; set; }

        public bool AllowFreeText { get; set; }

        public Guid? ExtensibleTypeId { get; set; }

        /// <summary>
        /// Used only when PropertyType has no registered dimensional descriptor; see the explicit
        /// interface implementation below.
        /// </summary>
        public Dimension? Dimension { get; set; }

        /// <summary>
        /// If unspecified, or if this property has no dimension, the default
        /// dimension preferences of the active <see cref="IUnitsSystem"/> will be used instead.
        /// </summary>
        public IDimUnitPreferences DimUnitPreferences { get; set; }

        public DimValue? MinValue { get; set; }

        public DimValue? MaxValue { get; set; }

        public object DefaultValue { get; set; }


        IEnumerable<IEnumValue> IPropertyDefinition.EnumValues => EnumValues;

        /// <summary>
        /// A dimension registered for PropertyType in DimUnitRepository takes precedence over the
        /// stored Dimension. The stored value is used only for types without a descriptor.
        /// </summary>
        Dimension? IPropertyDefinition.Dimension
        {
            get
            {
                IDimDescriptor descriptor = DimUnitRepository.DescriptorsByType.GetOrDefault(PropertyType);
                return descriptor != null ? (Dimension?) descriptor.Dimension : Dimension;
            }
        }
    }
}
