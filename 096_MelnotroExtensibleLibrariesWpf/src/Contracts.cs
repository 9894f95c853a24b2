using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    /// <summary>Saved layout of one grid column.</summary>
    public interface IColumnSettings
    {
        int Ordering { get; }
        bool IsVisible { get; }
        int VisualIndex { get; }
        double Width { get; }
        int SortIndex { get; }
        ColumnSortOrder SortOrder { get; }
    }

    /// <summary>One grid column: the same-named properties of a type and its derived types, and the column's settings.</summary>
    public interface IColumnInfo
    {
        string PropertyName { get; }
        IReadOnlyHashedList<PropertyId, PropertyMetadataEx> Properties { get; }
        ColumnSettings Settings { get; }
        PropertyMetadataEx GetExtendedPropertyForType(ITypeMetadata type);
    }

    /// <summary>How a property is shown in a grid; null members leave the choice to the defaults.</summary>
    public interface IPropertyVisualMetadata
    {
        PropertyId Id { get; }
        double? Width { get; }
        bool? IsVisible { get; }
        int? Ordering { get; }
        bool? CanChangeVisibility { get; }
        FixedStyle Fixed { get; }
        bool IsConfigurable { get; }
    }

    public interface IPropertyVisualMetadataProvider
    {
        IReadOnlyHashedCollection<PropertyId, IPropertyVisualMetadata> GetPropertiesVisualForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type);
        IPropertyVisualMetadata GetDefaultPropertyVisual(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type, IPropertyDefinition propertyDefinition);
    }

    /// <summary>A grid column that no type declares (row number, source, entity type...).</summary>
    public interface IAttachedPropertyMetadata : IPropertyMetadata
    {
    }

    public interface IAttachedPropertiesProvider
    {
        IReadOnlyHashedCollection<PropertyId, IAttachedPropertyMetadata> GetAttachedPropertiesForType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type);
    }

    public interface IDefaultColumnSettingsFactory
    {
        ColumnSettings CreateDefaultColumnSettings(IReadOnlyHashedCollection<PropertyId, PropertyMetadataEx> columnProperties, string defaultSourceName);
        ColumnSettings CreateDefaultColumnSettings(IPropertyDefinition propertyDefinition, IPropertyVisualMetadata propertyVisual, string defaultSourceName);
    }

    public interface IColumnsProvider
    {
        IReadOnlyHashedList<string, IColumnInfo> GetColumns(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type,
            IAttachedPropertiesProvider attachedPropertyProvider, IPropertyVisualMetadataProvider propertyVisualMetadataProvider,
            IReadOnlyDictionary<string, ColumnSettings> columnsSettings, IDefaultColumnSettingsFactory defaultColumnSettingsFactory,
            string defaultSourceName);
    }

    /// <summary>Where the settings of a grid (by its key) showing a type are kept.</summary>
    public interface IEntityGridSettingsIdProvider
    {
        SettingsSectionId GetGridSettingsSectionId(string gridKey, Guid typeId);
    }

    /// <summary>A library whose entities can be picked in a dialog.</summary>
    public interface IEntityLibraryUIProvider
    {
        IEntityLibrary Library { get; }

        /// <summary>The picked entity, or null when the dialog was cancelled.</summary>
        EntityReference? SelectEntityDialog(Guid typeId, IUIService uiService);
    }
}
