using System;
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    /// <summary>
    /// Observable definition of one custom property; each setter raises change notification through
    /// SetAndNotify.
    /// </summary>
    public class PropertyMetadata : ObservableObject, IPropertyDefinition
    {
        private LString displayName;
        private LString description;
        private int defaultOrdering;
        private Type propertyType;
        private bool isEnum;
        private bool isOptional;
        private bool isCollection;
        private bool isSet;
        private bool isReadOnly;
        private bool allowFreeText;
        private Guid? extensibleTypeId;
        private Dimension? dimension;


        private DimUnitPreferences dimUnitPreferences;
        private DimValue? minValue;
        private DimValue? maxValue;

        private object defaultValue;

        public PropertyId Id { get; }

        /// <summary>
        /// The name comes from the Id and cannot change after construction, unlike the display
        /// name.
        /// </summary>
        public string PropertyName => Id.Name;

        /// <summary>
        /// Gets a value specifying the property's display name.
        /// </summary>
        public LString DisplayName
        {
            get { return displayName; }
            set { SetAndNotify(ref displayName, value); }
        }

        /// <summary>
        /// Gets a value specifying the property's description.
        /// </summary>
        public LString Description
        {
            get { return description; }
            set { SetAndNotify(ref description, value); }
        }

        /// <summary>
        /// Gets or sets a value specifying the default ordering of the prties within the display.
        /// </summary>
        public int DefaultOrdering
        {
            get { return defaultOrdering; }
            set { SetAndNotify(ref defaultOrdering, value); }
        }

        /// <summary>
        /// Gets a value specifying the clr type of the property.
        /// </summary>
        public Type PropertyType
        {
            get { return propertyType; }
            set { SetAndNotify(ref propertyType, value); }
        }

        /// <summary>
        /// Gets an <see cref="ObservableList{EnumValue}"/> specifying the allowed enum values of the property.
        /// </summary>
        public ObservableList<EnumValue> EnumValues { get; } = new ObservableList<EnumValue>();

        /// <summary>
        /// Gets a value specifying whether the property value represents an enum value.
        /// </summary>
        public bool IsEnum
        {
            get { return isEnum; }
            set { SetAndNotify(ref isEnum, value); }
        }

        /// <summary>
        /// Gets a value specifying whether the property value is optional.
        /// </summary>
        public bool IsOptional
        {
            get { return isOptional; }
            set { SetAndNotify(ref isOptional, value); }
        }

        /// <summary>
        /// Gets a value specifying whether the property value is a read only collection.
        /// </summary>
        public bool IsCollection
        {
            get { return isCollection; }
            set { SetAndNotify(ref isCollection, value); }
        }

        /// <summary>
        /// Gets a value specifying whether the property value is a read only set.
        /// </summary>
        public bool IsSet
        {
            get { return isSet; }
            set { SetAndNotify(ref isSet, value); }
        }

        /// <summary>
        /// Gets a value specifying whether the property value is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { SetAndNotify(ref isReadOnly, value); }
        }

        /// <summary>
        /// Gets a value specifying whether the property value allows free text where enum values are specified.
        /// </summary>
        public bool AllowFreeText
        {
            get { return allowFreeText; }
            set { SetAndNotify(ref allowFreeText, value); }
        }

        /// <summary>
        /// Gets a value specifying the property type Id if the property represents a type extension, or null if not.
        /// </summary>
        public Guid? ExtensibleTypeId
        {
            get { return extensibleTypeId; }
            set { SetAndNotify(ref extensibleTypeId, value); }
        }

        /// <summary>
        /// Gets a value specifying the physical dimension of the property's value.
        /// </summary>
        public Dimension? Dimension
        {
            get { return dimension; }
            set { SetAndNotify(ref dimension, value); }
        }

        /// <summary>
        /// Per-property unit preferences for dimensional values.
        /// </summary>
        public DimUnitPreferences DimUnitPreferences { get { return dimUnitPreferences; } set { SetAndNotify(ref dimUnitPreferences, value); } }

        /// <summary>
        /// Optional bounds on dimensional values; null means no bound on that side.
        /// </summary>
        public DimValue? MinValue { get { return minValue; } set { SetAndNotify(ref minValue, value); } }
        public DimValue? MaxValue { get { return maxValue; } set { SetAndNotify(ref maxValue, value); } }

        /// <summary>
        /// Gets a value specifying the property's default value.
        /// </summary>
        public object DefaultValue
        {
            get { return defaultValue; }
            set { SetAndNotify(ref defaultValue, value); }
        }



        /// <summary>
        /// Displays the localized display name, converted from LString to string.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Explicit interface members expose the read-only interface types over the mutable
        /// observable ones.
        /// </summary>
        string IPropertyDefinition.ActualDisplayName => this.GetActualDisplayName();

        /// <summary>
        /// Returns the live observable list, so later edits to EnumValues show through the
        /// interface.
        /// </summary>
        IEnumerable<IEnumValue> IPropertyDefinition.EnumValues => EnumValues;

        IDimUnitPreferences IPropertyDefinition.DimUnitPreferences => DimUnitPreferences;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyMetadata"/> class.
        /// </summary>
        /// <param name="id">The property Id.</param>
         public PropertyMetadata(PropertyId id)
        {
            Id = id;
        }
    }
}
