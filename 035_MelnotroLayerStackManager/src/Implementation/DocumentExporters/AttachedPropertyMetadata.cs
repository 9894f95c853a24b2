/*
 * Describes one property as a mutable record of settings that callers fill in after construction,
 * and exposes it through two interfaces. The explicit interface members hand out the same list and
 * dictionary as read-only views, so entries added through the public members show up there. The
 * dimension reported through IPropertyDefinition is derived from the property's type before
 * falling back to the stored one.
 */
using System;
using System.Collections.Generic;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.LayerStackManager.Implementation.DocumentExporters
{
    internal class AttachedPropertyMetadata : IPropertyMetadata, IPropertyDefinition
    {
        public List<IEnumValue> EnumValues { get; } = new List<IEnumValue>();

        public Dictionary<string, object> LinkedObjects { get; } = new Dictionary<string, object>();

        /// <summary>
        /// PropertyName starts as the id's name but stays settable afterwards, while Id cannot
        /// change.
        /// </summary>
        public AttachedPropertyMetadata(PropertyId id)
        {
            Id = id;
            PropertyName = id.Name;
        }

        public PropertyId Id { get; }

        public string Source { get; set; }

        public bool IsMetadataReadOnly { get; set; }

        public string PropertyName { get; set; }

        public LString DisplayName { get; set; }

        public LString Description { get; set; }

        public int DefaultOrdering { get; set; }

        public Type PropertyType { get; set; }

        public bool IsEnum { get; set; }

        public bool IsOptional { get; set; }

        public bool IsCollection { get; set; }

        public bool IsSet { get; set; }

        public bool IsReadOnly { get; set; }

        public bool AllowFreeText { get; set; }

        public Guid? ExtensibleTypeId { get; set; }

        public Dimension? Dimension { get; set; }

        public IDimUnitPreferences DimUnitPreferences { get; set; }

        public DimValue? MinValue { get; set; }

        public DimValue? MaxValue { get; set; }

        public object DefaultValue { get; set; }

        #region IPropertyDefinition

        public string ActualDisplayName => (string)DisplayName;

        IReadOnlyDictionary<string, object> IPropertyMetadata.LinkedObjects => LinkedObjects;

        IEnumerable<IEnumValue> IPropertyDefinition.EnumValues => EnumValues;

        /// <summary>
        /// A descriptor found for PropertyType wins; the stored Dimension is used when no
        /// descriptor is found or when the descriptor's Dimension is null.
        /// </summary>
        Dimension? IPropertyDefinition.Dimension => DimUnitRepository.DescriptorsByType.GetOrDefault(PropertyType)?.Dimension ?? Dimension;

        #endregion
    }
}
