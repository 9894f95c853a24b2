/*
 * Sets up the data-source library's object mapping and validation through a dependency-injection
 * container. Config registers DSMapperProvider and DSValidatorProvider as singleton services and
 * holds the string keys under which the provider's four mappers are stored. DSMapperProvider
 * builds each mapper from its own AutoMapper configuration holding a single profile.
 * DCToDtoMappingProfile turns metadata, entities and extensions into DTOs and writes each property
 * value as a string along with its type name, serialization method and dimension.
 * DSValidatorProvider binds a validator type to each domain type, with most of them checked
 * against a DataContext.
 */
using System;

using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.Infrastructure.Validation;

using System.Collections.Generic;
using System.Linq;

using Melnotro.ExtensibleLibraries.DataSource.Implementation;
using Melnotro.ExtensibleLibraries.Service;

namespace Melnotro.ExtensibleLibraries.DataSource.Configuration
{
    /// <summary>
    /// Entry points for container setup, plus the keys shared by mapper registration and lookup.
    /// </summary>
    internal static class Config
    {
        /// <summary>
        /// Each key names one AutoMapperWrapper in DSMapperProvider, so a lookup must use the same
        /// string that was used at registration.
        /// </summary>
        public static readonly string DtoToDCMapping = "DtoToDCMapping";
        public static readonly string DCToDtoMapping = "DCToDtoMapping";
        public static readonly string ApiToDCMapping = "ApiToDCMapping";
        public static readonly string DCToDCMapping = "DCToDCMapping";

        public static void ConfigureMappers(IDIContainer dicontainer)
        {
            // The Singelton lifetime policy means the container gives out one shared
            // DSMapperProvider, so its four mapper configurations are built only once.
            dicontainer.Configure(config => { config.RegisterType<IMapperProvider, DSMapperProvider>(LifetimePolicy.Singelton); });
        }

        public static void ConfigureValidators(IDIContainer dicontainer)
        {
            dicontainer.Configure(config => { config.RegisterType<IValidatorProvider, DSValidatorProvider>(LifetimePolicy.Singelton); });
        }
    }

    /// <summary>
    /// Maps domain objects to their DTO forms; members that hold values of any runtime type are
    /// ignored by the automatic mapping and filled in AfterMap.
    /// </summary>
    class DCToDtoMappingProfile : AutoMapper.Profile
    {
        public DCToDtoMappingProfile()
        {
            // With both flags set, null source collections and null member values stay null in the
            // DTO instead of being replaced with empty or default instances.
            AllowNullCollections = true;
            AllowNullDestinationValues = true;

            CreateMap<TypeMetadata, TypeMetadataDto>();
            CreateMap<TypeExtensionMetadata, TypeExtensionMetadataDto>();
            // PropertyName becomes Name and the CLR type becomes its serialized string; EnumValues
            // and DefaultValue are ignored here because AfterMap builds them.
            CreateMap<PropertyMetadata, ChildPropertyMetadataDto>()
                .ForMember(dst => dst.Name, opt =>
                {
                    opt.MapFrom(src => src.PropertyName);
                })
                .ForMember(dst => dst.Type, opt =>
                {
                    opt.MapFrom(src => SerializationHelper.TypeToString(src.PropertyType));
                })
                .ForMember(dst => dst.EnumValues, opt => opt.Ignore())
                .ForMember(dst => dst.DefaultValue, opt => opt.Ignore())
                .AfterMap((property, childPropertyDto, context) => {
                    // A property that is not an enum gets a null EnumValues, even if the source
                    // holds values.
                    if (!property.IsEnum)
                    {
                        childPropertyDto.EnumValues = null;
                    }
                    else
                    {
                        // Each enum value is serialized on its own; when the value is null, its
                        // Type falls back to the property's declared type, so every entry still
                        // has a type name.
                        var evs = property.EnumValues.Select(x =>
                        {
                            string evsStr;
                            PropertyValueSerializationMethod serName;
                            evsStr = SerializationHelper.PropertyValueToString(x.Value, out serName);
                            return new EnumValueDto()
                            {
                                DisplayName = x.DisplayName,
                                Description = x.Description,
                                DefaultOrdering = x.DefaultOrdering,
                                Type = SerializationHelper.TypeToString(x.Value?.GetType() ?? property.PropertyType),
                                Value = evsStr,
                                SerilizationMethod = serName,
                                Dimension =  (x.Value as Data.Dimensional.IDimValue)?.DimUnit.Dimension
                            };
                        });

                        childPropertyDto.EnumValues = new EnumValueCollection(evs);
                    }

                    // A null default leaves DefaultValue unset, because the automatic mapping
                    // ignored this member.
                    if (property.DefaultValue != null)
                    {
                        string serStr;
                        PropertyValueSerializationMethod serName;
                        serStr = SerializationHelper.PropertyValueToString(property.DefaultValue, out serName);
                        childPropertyDto.DefaultValue = new PropertyValueDto()
                        {
                            Type = SerializationHelper.TypeToString(property.DefaultValue.GetType()),
                            Value = serStr,
                            SerilizationMethod = serName,
                            Dimension = (property.DefaultValue as Data.Dimensional.IDimValue)?.DimUnit.Dimension
                        };
                    }
                });

            // Entity properties form a keyed dictionary of values, so the DTO's property list is
            // built in AfterMap and not by member mapping.
            CreateMap<Entity, EntityDto>()
                .ForMember(dst => dst.Properties, opt =>
                {
                    opt.Ignore();
                })
                .AfterMap((entity, entityDto, context) =>
                {
                    // Entries whose value is null are dropped, so the DTO lists only the
                    // properties that hold a value; each entry takes its Name from the key's Name
                    // and its Type from the runtime type of the value.
                    IEnumerable<PropertyValueDto> properties = entity.Properties.Where(kv => kv.Value != null).Select(kv =>
                    {
                        string stringValue;
                        PropertyValueSerializationMethod serName;
                        stringValue = SerializationHelper.PropertyValueToString(kv.Value, out serName);
                        return new PropertyValueDto()
                        {
                            Name = kv.Key.Name,
                            Type = SerializationHelper.TypeToString(kv.Value.GetType()),
                            Value = stringValue,
                            SerilizationMethod = serName,
                            Dimension = (kv.Value as Data.Dimensional.IDimValue)?.DimUnit.Dimension
                        };
                    });

                    entityDto.Properties = new PropertyValueCollection(properties);
                });

            // Same treatment as Entity: null values are skipped and each remaining value is
            // serialized with its runtime type and dimension.
            CreateMap<EntityExtension, EntityExtensionDto>()
                .ForMember(dst => dst.Properties, opt =>
                {
                    opt.Ignore();
                })
                .AfterMap((entityExtension, entityExtensionDto, context) =>
                {
                    IEnumerable<PropertyValueDto> properties = entityExtension.Properties.Where(kv => kv.Value != null).Select(kv =>
                    {
                        string stringValue;
                        PropertyValueSerializationMethod serName;
                        stringValue = SerializationHelper.PropertyValueToString(kv.Value, out serName);
                        return new PropertyValueDto()
                        {
                            Name = kv.Key.Name,
                            Type = SerializationHelper.TypeToString(kv.Value.GetType()),
                            Value = stringValue,
                            SerilizationMethod = serName,
                            Dimension = (kv.Value as Data.Dimensional.IDimValue)?.DimUnit.Dimension
                        };
                    });

                    entityExtensionDto.Properties = new PropertyValueCollection(properties);
                });
        }
    }

    /// <summary>
    /// Each mapper gets a separate MapperConfiguration with exactly one profile, so maps for one
    /// direction are kept apart from those for the other directions.
    /// </summary>
    class DSMapperProvider : MapperProvider
    {
        public DSMapperProvider()
        {
            RegisterMapper(new AutoMapperWrapper(new AutoMapper.MapperConfiguration(config => { config.AddProfile(new DtoToDCMappingProfile()); })), Config.DtoToDCMapping);
            RegisterMapper(new AutoMapperWrapper(new AutoMapper.MapperConfiguration(config => { config.AddProfile(new DCToDtoMappingProfile()); })), Config.DCToDtoMapping);
            RegisterMapper(new AutoMapperWrapper(new AutoMapper.MapperConfiguration(config => { config.AddProfile(new ApiToDCMappingProfile()); })), Config.ApiToDCMapping);
            RegisterMapper(new AutoMapperWrapper(new AutoMapper.MapperConfiguration(config => { config.AddProfile(new DCToDCMappingProfile()); })), Config.DCToDCMapping);
        }
    }

    /// <summary>
    /// Gives each domain type its validator; apart from DataContextValidator, the validators take a
    /// DataContext as their second type argument.
    /// </summary>
    class DSValidatorProvider : ValidatorProvider
    {
        /// <summary>
        /// The container is handed to the base class, which the Configure registrations below rely
        /// on.
        /// </summary>
        public DSValidatorProvider(IDIContainer dicontaner) : base(dicontaner)
        {
            Configure(config =>
            {
                config.RegisterType<IValidator<DataContext>, DataContextValidator>();
                config.RegisterType<IValidator<TypeMetadata, DataContext>, TypeMetadataValidator>();
                config.RegisterType<IValidator<TypeExtensionMetadata, DataContext>, TypeExtensionMetadataValidator>();
                config.RegisterType<IValidator<Entity, DataContext>, EntityValidator>();
                config.RegisterType<IValidator<EntityExtension, DataContext>, EntityExtensionValidator>();
                config.RegisterType<IValidator<PropertyMetadata, DataContext>, PropertyMetadataValidator>();
                config.RegisterType<IValidator<IEntityDefinition, DataContext>, EntityDefinitionValidator>();
            });
        }
    }
}
