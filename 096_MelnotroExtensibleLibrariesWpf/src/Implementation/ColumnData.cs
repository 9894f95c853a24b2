using System;
using System.Collections.Generic;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>The columns edited in the grid settings, keyed by their original property name.</summary>
    public class EntityGridSettingsData
    {
        public ObservableHashedList<string, ColumnData> ColumnsData { get; } = new ObservableHashedList<string, ColumnData>(cd => cd.OriginalPropertyName);
    }

    /// <summary>An editable copy of one column: its settings and its property definition.</summary>
    public class ColumnData
    {
        public ColumnData(string originalPropertyName, IPropertyVisualMetadata visualMetadata, bool isMetadataReadOnly)
        {
            OriginalPropertyName = originalPropertyName;
            VisualMetadata = visualMetadata;
            IsMetadataReadOnly = isMetadataReadOnly;
        }

        public string OriginalPropertyName { get; }
        public IPropertyVisualMetadata VisualMetadata { get; }
        public bool IsMetadataReadOnly { get; }
        public ColumnSettings Settings { get; } = new ColumnSettings();
        public ObservablePropertyDefinition PropertyDefinition { get; } = new ObservablePropertyDefinition();
    }

    /// <summary>A property definition whose changes are notified (and so tracked).</summary>
    public class ObservablePropertyDefinition : ObservableObject, IPropertyDefinition
    {
        private PropertyId id;
        private string propertyName;
        private LString displayName;
        private LString description;
        private int defaultOrdering;
        private Type propertyType;
        private bool isEnum;
        private bool isCollection;
        private bool isSet;
        private bool isOptional;
        private bool isReadOnly;
        private bool allowFreeText;
        private Guid? extensibleTypeId;
        private Dimension? dimension;
        private IDimUnitPreferences dimUnitPreferences;
        private DimValue? minValue;
        private DimValue? maxValue;
        private object defaultValue;

        public PropertyId Id { get => id; set => SetAndNotify(ref id, value); }
        public string PropertyName { get => propertyName; set => SetAndNotify(ref propertyName, value); }
        public LString DisplayName { get => displayName; set => SetAndNotify(ref displayName, value); }
        public string ActualDisplayName => (string)this.GetActualDisplayName();
        public LString Description { get => description; set => SetAndNotify(ref description, value); }
        public int DefaultOrdering { get => defaultOrdering; set => SetAndNotify(ref defaultOrdering, value); }
        public Type PropertyType { get => propertyType; set => SetAndNotify(ref propertyType, value); }
        public bool IsEnum { get => isEnum; set => SetAndNotify(ref isEnum, value); }
        public ObservableList<IEnumValue> EnumValues { get; } = new ObservableList<IEnumValue>();
        public bool IsCollection { get => isCollection; set => SetAndNotify(ref isCollection, value); }
        public bool IsSet { get => isSet; set => SetAndNotify(ref isSet, value); }
        public bool IsOptional { get => isOptional; set => SetAndNotify(ref isOptional, value); }
        public bool IsReadOnly { get => isReadOnly; set => SetAndNotify(ref isReadOnly, value); }
        public bool AllowFreeText { get => allowFreeText; set => SetAndNotify(ref allowFreeText, value); }
        public Guid? ExtensibleTypeId { get => extensibleTypeId; set => SetAndNotify(ref extensibleTypeId, value); }
        public Dimension? Dimension { get => dimension; set => SetAndNotify(ref dimension, value); }
        public IDimUnitPreferences DimUnitPreferences { get => dimUnitPreferences; set => SetAndNotify(ref dimUnitPreferences, value); }
        public DimValue? MinValue { get => minValue; set => SetAndNotify(ref minValue, value); }
        public DimValue? MaxValue { get => maxValue; set => SetAndNotify(ref maxValue, value); }
        public object DefaultValue { get => defaultValue; set => SetAndNotify(ref defaultValue, value); }

        IEnumerable<IEnumValue> IPropertyDefinition.EnumValues => EnumValues;
    }
}
