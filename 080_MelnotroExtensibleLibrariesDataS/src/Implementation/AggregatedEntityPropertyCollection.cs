/*
 * Builds the effective property values of an entity. It walks every property the entity's type
 * aggregates and reads each value from the entity itself or from the matching entity extension,
 * falling back to the property's default value. The results are kept in two observable views: one
 * keyed by full property id, and one keyed by bare property name, where the first property met in
 * aggregated order wins. Nothing here recomputes on its own, so Update must be called again after
 * the entity, its extensions or its type change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    using DefaultPropertyCollection = ObservableDictionary<String, Object>;



    internal class AggregatedEntityPropertyCollection : ObservableDictionary<PropertyId, Object>
    {
        public AggregatedEntityPropertyCollection(Entity entity)
        {
            // The constructor runs Update at once, so Entity must be set first; when Entity.Type
            // is still null, both views simply start empty.
            Entity = entity != null ? entity : throw new ArgumentNullException(nameof(entity));

            Update();
        }



        public Entity Entity { get; }
        public DefaultPropertyCollection DefaultProperties { get; } = new DefaultPropertyCollection();



        public void Update()
        {
            // SynchronizeWith brings this dictionary in line with the fresh snapshot; ToDictionary
            // throws if two aggregated properties share one PropertyId.
            this.SynchronizeWith(OrderedProperties.ToDictionary(x => x.Key, x => x.Value));

            // OrderedProperties is enumerated a second time here, re-reading current values.
            // GroupBy keeps the first property per name in enumeration order: if an extension's
            // 'Title' comes before the type's own 'Title', the extension's value is stored under
            // 'Title'.
            var defaultProperties = OrderedProperties.GroupBy(x => x.Key.Name)
                                                     .Select(x => x.First())
                                                     .ToDictionary(x => x.Key.Name, x => x.Value);

            DefaultProperties.SynchronizeWith(defaultProperties);
        }



        /// <summary>
        /// Lazily yields id/value pairs in the order of Type.AggregatedProperties, and yields
        /// nothing when the entity has no type.
        /// </summary>
        private IEnumerable<KeyValuePair<PropertyId, Object>> OrderedProperties
        {
            get
            {
                TypeMetadata type = Entity.Type;
                if (type != null)
                {
                    foreach (PropertyMetadata property in type.AggregatedProperties)
                    {
                        Object value = null;
                        // Extension-owned properties live on the entity's extension object, found
                        // by the pair (entity id, type extension id); with no such extension the
                        // value stays null.
                        if (property.Id.TypeExtensionId.HasValue)
                        {
                            EntityExtension entityExtension = Entity.EntityExtensions.Dictionary.GetOrDefault(new EntityExtensionId(Entity.Id, property.Id.TypeExtensionId.Value));
                            if (entityExtension != null)
                            {
                                value = entityExtension.Properties.GetOrDefault(property.Id);
                            }
                        }
                        else
                        {
                            value = Entity.Properties.GetOrDefault(property.Id);
                        }

                        // Null falls back to the metadata default; properties still null after
                        // that are left out entirely rather than stored as null.
                        if (value == null)
                        {
                            value = property.DefaultValue;
                        }

                        if (value != null)
                        {
                            yield return new KeyValuePair<PropertyId, Object>(property.Id, value);
                        }
                    }
                }
            }
        }
    }
}
