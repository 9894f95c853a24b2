/*
 * Configures AutoMapper to copy data-transfer objects onto existing type, type-extension,
 * property, entity and entity-extension instances. Each map refuses to construct its destination,
 * so callers must map into objects they already hold. Simple members are copied by convention.
 * Collections, references and serialized values are excluded from the member map and rebuilt in
 * AfterMap. The type and type-extension maps call back into the property map through the
 * resolution context, and serialized values are decoded by first resolving a type name and then
 * parsing the value string with that type.
 */
using System;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.DataSource.Implementation;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.Infrastructure.Extensions;
using AutoMapper;

namespace Melnotro.ExtensibleLibraries.DataSource.Configuration
{
    internal class DtoToDCMappingProfile: Profile
    {
        public DtoToDCMappingProfile()
        {
            // With both flags set, a null source collection or value stays null on the destination
            // instead of becoming an empty collection or default value.
            AllowNullCollections = AllowNullDestinationValues = true;
            // Mapping a TypeMetadataDto with no destination instance hits ConstructUsing and
            // throws, so only overloads that take an existing TypeMetadata work.
            CreateMap<TypeMetadataDto, TypeMetadata>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.ShortDisplayNameProperties, opt => opt.Ignore())
                .ForMember(dst => dst.DisplayNameProperties, opt => opt.Ignore())
                .ForMember(dst => dst.BaseType, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .ForMember(dst => dst.LinkedObjects, opt => opt.Ignore())
                .AfterMap((typeDto,type,context) =>
                {
                    // Display-name property lists are synchronized in place rather than assigned,
                    // so the destination keeps its own collection instances.
                    type.ShortDisplayNameProperties.SynchronizeWith(typeDto.ShortDisplayNameProperties);
                    type.DisplayNameProperties.SynchronizeWith(typeDto.DisplayNameProperties);
                    //properties synchronization
                    if (typeDto.Properties != null)
                    {
                        // The DTO properties are keyed by Name, so names must be unique and
                        // non-null or ToDictionary throws. The match predicate always returns
                        // true. New entries get a PropertyId built from the type Id with no
                        // extension Id, and each pair is mapped through the
                        // ChildPropertyMetadataDto map.
                        type.Properties.SynchronizeWith(typeDto.Properties.ToDictionary(x => x.Name),
                            (src, dst) => true,
                            src => new PropertyMetadata(new PropertyId(typeDto.Id, null, src.Name), type.Source),
                            null,
                            (src, dst) => context.Mapper.Map(src, dst));
                    }
                });

            // Follows the same pattern as the type map, but the properties belong to an extension
            // of another type.
            CreateMap<TypeExtensionMetadataDto, TypeExtensionMetadata>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.ExtendedType, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .AfterMap((typeExtensionDto, typeExtension,context) =>
                {
                    // When the DTO carries no property list, the existing destination properties
                    // are left untouched.
                    if(typeExtensionDto.Properties != null)
                    {
                        //properties synchronization
                        typeExtension.Properties.SynchronizeWith(typeExtensionDto.Properties.ToDictionary(x => x.Name),
                        (src, dst) => true,
                        src => new PropertyMetadata(new PropertyId(typeExtensionDto.ExtendedTypeId,typeExtensionDto.Id, src.Name), typeExtension.Source),
                        null,
                        (src,dst)=>context.Mapper.Map(src,dst));
                    }
                });
          
            // The destination type comes from resolving the DTO's type string, and that resolved
            // type drives both the dimension lookup and value parsing below.
            CreateMap<ChildPropertyMetadataDto, PropertyMetadata>()
                .ConstructUsing((src, ctx) => { throw new Exception("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.PropertyName, opt => opt.MapFrom(src => src.Name))
                .ForMember(dst => dst.PropertyType, opt => opt.MapFrom(src => SerializationHelper.TypeFromString(src.Type)))
                .ForMember(dst => dst.EnumValues, opt => opt.Ignore())
                .ForMember(dst => dst.DefaultValue, opt => opt.Ignore())
                .ForMember(dst => dst.LinkedObjects, opt => opt.Ignore())
                .AfterMap((childPropertyDto, property,context) =>
                {
                    // The dimension is filled from the unit repository only when the mapping left
                    // it null, so an explicit dimension from the DTO wins.
                    property.Dimension ??= DimUnitRepository.DescriptorsByType.GetOrDefault(property.PropertyType)?.Dimension;
                    //enum values synchronization
                    if (childPropertyDto.IsEnum && childPropertyDto.EnumValues != null)
                    {
                        // Each new enum value is decoded with its own type string, serialization
                        // method and dimension, so it does not depend on the property's type.
                        property.EnumValues.SynchronizeWith(childPropertyDto.EnumValues, null,
                            src =>
                            {
                                var type = SerializationHelper.TypeFromString(src.Type);
                                var v = SerializationHelper.PropertyValueFromString(src.Value, type, src.SerilizationMethod, src.Dimension);
                                return new DSEnumValue { DisplayName = src.DisplayName, Description = src.Description, DefaultOrdering = src.DefaultOrdering, Value = v };
                            });
                    }
                    else
                    {
                        // Enum values are cleared when the DTO is not an enum or has no values, so
                        // stale values from an earlier mapping do not survive.
                        property.EnumValues.Clear();
                    }
                    //defaultValue
                    if (childPropertyDto.DefaultValue != null)
                    {
                        var type = SerializationHelper.TypeFromString(childPropertyDto.DefaultValue.Type);
                        property.DefaultValue = SerializationHelper.PropertyValueFromString(childPropertyDto.DefaultValue.Value,
                            type,
                            childPropertyDto.DefaultValue.SerilizationMethod,
                            childPropertyDto.DefaultValue.Dimension);
                    }
                    else
                    {
                        // The default is reset to null so that a DTO without a default removes any
                        // previous one.
                        property.DefaultValue = null;
                    }
                });
          
            CreateMap<EntityDto, Entity>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.Type, opt => opt.Ignore())
                .ForMember(dst => dst.RawProperties, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .ForMember(dst => dst.AggregatedProperties, opt => opt.Ignore())
                .AfterMap((entityDto,entity,context)=>
                {
                    // A null property list leaves RawProperties null. Otherwise each name maps to
                    // its decoded value, and duplicate names throw in ToDictionary.
                    entity.RawProperties = entityDto.Properties?.ToDictionary(x=>x.Name,x=>
                    {
                        var type = SerializationHelper.TypeFromString(x.Type);
                        return SerializationHelper.PropertyValueFromString(x.Value, type, x.SerilizationMethod, x.Dimension);
                    });
                });
          
            CreateMap<EntityExtensionDto, EntityExtension>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.ExtendedEntity, opt => opt.Ignore())
                .ForMember(dst => dst.TypeExtension, opt => opt.Ignore())
                .ForMember(dst => dst.RawProperties, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .AfterMap((entityExtensionDto,entityExtension,context)=>
                {
                    // Decodes extension values the same way as entity values; null again yields
                    // null RawProperties.
                    entityExtension.RawProperties = entityExtensionDto.Properties?.ToDictionary(x=>x.Name,x=>
                    {
                        var type = SerializationHelper.TypeFromString(x.Type);
                        return SerializationHelper.PropertyValueFromString(x.Value, type, x.SerilizationMethod, x.Dimension);
                    });
                });
        }
    }
}
