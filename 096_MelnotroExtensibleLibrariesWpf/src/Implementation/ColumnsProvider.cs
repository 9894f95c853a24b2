/*
 * Builds the ordered set of grid columns for an entity type, keyed by property name. It gathers
 * the type's default and attached properties, then those of each derived type, into one list keyed
 * by property id, where the first entry for an id is kept. Properties are then grouped by name so
 * that one column can carry several properties. Groups are sorted by pinning, saved settings,
 * visual metadata and metadata ordering. Each column then gets an ordering index and a visual
 * index, and its visibility is forced where the visual metadata forbids changing it.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using DevExpress.Xpf.Grid;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    ///     Default implementation of <see cref="IColumnsProvider"/> interface.
    ///     
    ///     Provides columns information for <see cref="EntityGridResourceKeys.EntityPropertiesColumn"/>.
    /// </summary>
    public class ColumnsProvider : IColumnsProvider
    {
        /// <Inheritdoc/>
        public IReadOnlyHashedList<string, IColumnInfo> GetColumns(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type, 
            IAttachedPropertiesProvider attachedPropertyProvider, IPropertyVisualMetadataProvider propertyVisualMetadataProvider, 
            IReadOnlyDictionary<string, ColumnSettings> columnsSettings, IDefaultColumnSettingsFactory defaultColumnSettingsFactory,
            string defaultSourceName)
        {
            // May be null when no visual provider is given; the collecting method falls back to
            // per-property defaults in that case.
            var propertiesVisualMetadata = propertyVisualMetadataProvider?.GetPropertiesVisualForType(typeMetadataProvider, type);
            var extendedProperties = new HashedList<PropertyId, PropertyMetadataEx>(ep => ep.PropertyId);

            // The base type is collected before its derived types, so where ids repeat, the base
            // type's entry is the one that stays.
            CollectExtendedPropertiesOfType(typeMetadataProvider, type, attachedPropertyProvider, propertyVisualMetadataProvider, 
                propertiesVisualMetadata, extendedProperties);
            var derivedTypes = typeMetadataProvider.GetDerivedTypes(type.Id);
            foreach (var derivedType in derivedTypes)
            {
                CollectExtendedPropertiesOfType(typeMetadataProvider, derivedType, attachedPropertyProvider, 
                    propertyVisualMetadataProvider, propertiesVisualMetadata, extendedProperties);
            }

            // Grouping is by the property name, not the full id, so properties from different
            // types that share a name end up in a single column.
            var sources =
                (from ep in extendedProperties
                 group ep by ep.PropertyId.Name into g
                 select new
                        {
                            PropertyName = g.Key,
                            Properties = g.ToList(),
                            Settings = columnsSettings.GetOrDefault(g.Key)
                        }
                    into x
                    select new
                        {
                            x.PropertyName,
                            x.Properties,
                            x.Settings,
                            FixedLeft = x.Properties.Any(ep => ep.VisuaMetadata?.Fixed == FixedStyle.Left),
                            FixedRight = x.Properties.Any(ep => ep.VisuaMetadata?.Fixed == FixedStyle.Right),
                            MetadataOrdering = x.Properties.Min(ep => ep.Metadata.DefaultOrdering),
                            VisualOrdering = x.Properties.Min(ep => ep.VisuaMetadata?.Ordering)
                        }).ToList()
                    .OrderBy(x => x.FixedLeft ? 0 : (x.FixedRight ? 2 : 1))
                    .ThenBy(x => x.Settings?.Ordering ?? int.MaxValue)
                    .ThenBy(x => x.VisualOrdering ?? int.MaxValue)
                    .ThenBy(x => x.MetadataOrdering);

            var columns =
                new HashedList<string, IColumnInfo>(ci => ci.PropertyName);

            // ordering counts every column, while visualIndex advances only after a visible
            // column. For columns A (visible), B (hidden) and C (visible), ordering is 0, 1, 2 and
            // visualIndex is 0, 1, 1.
            var ordering = 0;
            var visualIndex = 0;
            foreach (var source in sources)
            {
                var properties = new HashedList<PropertyId, PropertyMetadataEx>(ep => ep.PropertyId);
                properties.AddRange(source.Properties);

                // Saved settings for the name are used when present; otherwise the factory builds
                // defaults from the group's properties. Both indexes are overwritten either way,
                // so they always follow the sorted position.
                var settings = source.Settings ?? defaultColumnSettingsFactory.CreateDefaultColumnSettings(properties, defaultSourceName);
                settings.Ordering = ordering;
                settings.VisualIndex = visualIndex;
                var columnInfo = new ColumnInfo(source.PropertyName, properties, settings);
                CoerceSettings(columnInfo);

                columns.Add(columnInfo);
                ordering++;
                if (settings.IsVisible)
                    visualIndex++;
            }

            return columns;
        }
        

        private void CoerceSettings(ColumnInfo columnInfo)
        {
            // A property whose visual metadata is visible and cannot change visibility forces the
            // column to be shown. One that is hidden and cannot change forces it to be hidden, and
            // showing wins when both occur. Otherwise the settings' value is kept.
            bool mustBeVisible = columnInfo.Properties.Any(pe => pe.VisuaMetadata?.IsVisible == true && pe.VisuaMetadata?.CanChangeVisibility == false);
            bool cannotBeVisible = columnInfo.Properties.Any(pe => pe.VisuaMetadata?.IsVisible == false && pe.VisuaMetadata?.CanChangeVisibility == false);
            if (mustBeVisible)
            {
                columnInfo.Settings.IsVisible = true;
            }
            else if (cannotBeVisible)
            {
                columnInfo.Settings.IsVisible = false;
            }
        }

        /// <summary>
        ///     Collects list of extensible properties, their attached and visualization properties 
        ///     for requested <paramref name="type"/>.
        /// </summary>
        /// <param name="typeMetadataProvider">The service for retrieving property information for type.</param>
        /// <param name="type">Type to collect propeties for.</param>
        /// <param name="attachedPropertyProvider">The service for retrieving attached information for type.</param>
        /// <param name="propertiesVisualMetadata">Properties visualization metadata</param>
        /// <param name="extendedProperties">List containing the properies, their attached and visualization propeties.</param>
        protected virtual void CollectExtendedPropertiesOfType(ITypeMetadataProvider typeMetadataProvider, ITypeMetadata type,
            IAttachedPropertiesProvider attachedPropertyProvider, IPropertyVisualMetadataProvider propertyVisualMetadataProvider,
            IReadOnlyHashedCollection<PropertyId,IPropertyVisualMetadata> propertiesVisualMetadata, 
            HashedList<PropertyId, PropertyMetadataEx> extendedProperties)
        {
            foreach (var property in type.DefaultProperties)
            {
                // An id that is already present is skipped, so the type collected earlier keeps
                // its metadata and visual metadata.
                if (extendedProperties.ContainsKey(property.Id))
                {
                    continue;
                }
                // Visual metadata comes from the explicit per-property map when it has an entry;
                // otherwise the provider's default for this type and property is used, and it may
                // be null when both are absent.
                var ex = new PropertyMetadataEx(property.Id)
                         {
                             Metadata = property,
                             VisuaMetadata = (propertiesVisualMetadata != null ?propertiesVisualMetadata.Dictionary.GetOrDefault(property.Id) : null) 
                                ?? propertyVisualMetadataProvider?.GetDefaultPropertyVisual(typeMetadataProvider, type, property),
                         };
                extendedProperties.Add(ex);
            }

            // Attached properties are added after the default properties, so a default property
            // with the same id takes precedence over an attached one.
            var attachedProperties = attachedPropertyProvider?.GetAttachedPropertiesForType(typeMetadataProvider, type);

            if (attachedProperties != null)
            {
                foreach (var property in attachedProperties)
                {
                    if (extendedProperties.ContainsKey(property.Id))
                    {
                        continue;
                    }
                    var ex = new PropertyMetadataEx(property.Id)
                    {
                        Metadata = property,
                        VisuaMetadata = (propertiesVisualMetadata != null ? propertiesVisualMetadata.Dictionary.GetOrDefault(property.Id) : null)
                            ?? propertyVisualMetadataProvider?.GetDefaultPropertyVisual(typeMetadataProvider, type, property),
                    };
                    extendedProperties.Add(ex);
                }
            }
        }

        /// <summary>
        ///     Collects information about properties of the types derived from the specified <paramref name="baseType"/>.
        /// </summary>
        /// <param name="dataSource"> Data source that requests for columns. </param>
        /// <param name="baseType"> The base type metadata to collect properties for. </param>
        /// <param name="attachedPropertyProvider">The service for retrieving attached information for type.</param>
        /// <param name="propertiesVisualMetadata">Properties visualization metadata</param>
        /// <param name="extendedProperties"> Dictionary containing the meta data 
        ///     and visualization metadata for properties. </param>
        private void CollectExtendedPropertiesOfDerivedTypes(IExtensibleLibraryDataSource dataSource,
            ITypeMetadata baseType, IAttachedPropertiesProvider attachedPropertyProvider, IPropertyVisualMetadataProvider propertyVisualMetadataProvider,
            IReadOnlyHashedCollection<PropertyId, IPropertyVisualMetadata> propertiesVisualMetadata, 
            HashedList<PropertyId, PropertyMetadataEx> extendedProperties)
        {
            foreach (var type in baseType.InheritedTypes)
            {
                CollectExtendedPropertiesOfType(dataSource, type, attachedPropertyProvider, propertyVisualMetadataProvider, propertiesVisualMetadata, extendedProperties);
            }

            foreach (var type in baseType.InheritedTypes)
            {
                CollectExtendedPropertiesOfDerivedTypes(dataSource, type, attachedPropertyProvider, propertyVisualMetadataProvider, propertiesVisualMetadata, extendedProperties);
            }
        }
    }
}
