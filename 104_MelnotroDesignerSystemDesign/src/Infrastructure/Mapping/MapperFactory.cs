/*
 * Builds AutoMapper mappers for four named kinds of mapping, each from its own profile, and
 * supplies extension methods that profiles can use to skip members. GetMapper builds a
 * MapperConfiguration the first time a MapperDestination is asked for and caches it under a lock.
 * On every call it hands out a new mapper from that cached configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using AutoMapper;
using AutoMapper.Mappers;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.PrimitiveDefaults;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping
{
    /// <summary>
    /// The shared creation policy makes the MEF container give every importer one instance, so the
    /// configuration cache below is filled once per container.
    /// </summary>
    [Export(typeof(IMapperFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MapperFactory : IMapperFactory
    {
        private readonly Dictionary<MapperDestination, MapperConfiguration> configurations = new Dictionary<MapperDestination, MapperConfiguration>();
        private readonly object lockObject = new object();

        /// <summary>
        /// The lock covers the check, the insert and the mapper creation, so two threads asking for
        /// the same new destination at once cannot both add it, and the switch runs only on the
        /// first request for each destination.
        /// </summary>
        public IMapper GetMapper(MapperDestination type)
        {
            lock (lockObject)
            {
                if (!configurations.ContainsKey(type))
                {
                    MapperConfiguration configuration;
                    switch (type)
                    {
                        case MapperDestination.PrimitiveDefaults:
                            configuration = new MapperConfiguration(cfg => cfg.AddProfile(new PrimitiveDefaultsConfiguration()));
                            break;
                        case MapperDestination.Serialization:
                            configuration = new MapperConfiguration(cfg => cfg.AddProfile(new SerializationConfiguration()));
                            break;
                        case MapperDestination.Dialog:
                            configuration = new MapperConfiguration(cfg => cfg.AddProfile(new DialogMappingConfiguration()));
                            break;
                        case MapperDestination.Templates:
                            configuration = new MapperConfiguration(cfg => cfg.AddProfile(new TemplateMappingConfiguration()));
                            break;
                        default:
                            // Any other destination gets a configuration with no maps, which is
                            // cached like the others.
                            configuration = new MapperConfiguration(cfg => { });
                            break;
                    }
                    configurations.Add(type, configuration);
                }
                return configurations[type].CreateMapper();
            }
        }
    }

    public static class MappingExpressionExtensions
    {
        /// <summary>
        /// Leaves a value-type destination property unmapped when the source's same-named property
        /// is null. For example, with a source int? Width of null and a destination int Width, the
        /// destination keeps its current Width instead of becoming 0. Reference-type members and
        /// members that are not properties are always mapped.
        /// </summary>
        public static IMappingExpression<TSource, TDest> IgnoreAllNullStructure<TSource, TDest>
        (this IMappingExpression<TSource, TDest> expression)
        {
            // The condition's value comes already converted to the member type (a null int? as 0), so the
            // same-named source member is read itself.
            expression.ForAllMembers
                (opt => opt.Condition((source, destination, sourceValue) => !((opt.DestinationMember as System.Reflection.PropertyInfo)?.PropertyType.IsValueType ?? false)
                    || (source.GetType().GetProperty(opt.DestinationMember.Name) == null ? sourceValue : source.GetType().GetProperty(opt.DestinationMember.Name).GetValue(source)) != null));
            return expression;
        }

        /// <summary>
        /// Marks every destination member as ignored and returns the same expression so calls can
        /// be chained.
        /// </summary>
        public static IMappingExpression<TSource, TDest> IgnoreAll<TSource, TDest>
        (this IMappingExpression<TSource, TDest> expression)
        {
            expression.ForAllMembers
                (opt => opt.Ignore());
            return expression;
        }

        public static IMappingExpression<TSource, TDestination> IgnoreAllBase<TSource, TDestination>
        (this IMappingExpression<TSource, TDestination> expression)
        {
            var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            var flagsD = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
            var typeSource = typeof(TSource);
            // Holds only the properties TDestination declares itself, while properties also holds
            // the inherited ones.
            var derivedProperties = typeof(TDestination).GetProperties(flags);
            var properties = typeof(TDestination).GetProperties(flagsD);

            foreach (var derivedProperty in properties)
            {
                // A property is ignored when TDestination inherits it, or when TSource does not
                // itself declare a public property of that name. For example, if TDestination
                // declares Width and inherits Id, and TSource declares Width, only Width is
                // mapped.
                if (!derivedProperties.Contains(derivedProperty) || typeSource.GetProperty(derivedProperty.Name, flags) == null)
                {
                    expression.ForMember(derivedProperty.Name, opt => opt.Ignore());
                }
            }
            return expression;
        }
    }
}
