/*
 * Builds the AutoMapper rules that turn type-extension DTOs into TypeExtensionMetadata and
 * PropertyMetadata models. A type extension is constructed from its DTO id. An AfterMap step then
 * aligns its property list with the DTO's, mapping each child DTO onto an existing or new
 * PropertyMetadata keyed by PropertyId. Enumeration values and default values are rebuilt from
 * their serialized strings with SerializationHelper.
 */
#region using directives

using System;
using System.Linq;

using AutoMapper;

using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.LayerStackManager.Implementation.DataSource;

#endregion
namespace Melnotro.LayerStackManager.Implementation.TypeExtensionService.Configuration
{
    internal class DtoToModelMappingProfile : Profile
    {
        #region Constructors

        public DtoToModelMappingProfile()
            : base()
        {
            // Null source collections and null values stay null on the model.
            AllowNullCollections = true;
            AllowNullDestinationValues = true;

            // LString values are passed through as the same instance.
            CreateMap<LString, LString>()
                .ConvertUsing(src => src);

            CreateMap<TypeExtensionMetadataDto, TypeExtensionMetadata>()
                .ConstructUsing(src => new TypeExtensionMetadata(src.Id))
                .IgnoreWellKnown()
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .AfterMap((typeExtensionDto, typeExtension, context) =>
                {
                    if (typeExtensionDto.Properties != null)
                    {
                        // Keys combine ExtendedTypeId, Id and Name, so two DTO properties with the
                        // same name make ToDictionary throw. The callbacks treat every pair as
                        // matching, create new entries with that same PropertyId, and update each
                        // entry by mapping the DTO onto it through context.Mapper.
                        typeExtension.Properties.SynchronizeWith(
                            typeExtensionDto.Properties.ToDictionary(x =>
                                new PropertyId(typeExtensionDto.ExtendedTypeId, typeExtensionDto.Id, x.Name)),
                            (src, dst) => true,
                            src => new PropertyMetadata(new PropertyId(typeExtensionDto.ExtendedTypeId, typeExtensionDto.Id, src.Name)),
                            null,
                            (src, dst) => context.Mapper.Map(src, dst));
                    }
                })
                ;

            CreateMap<ChildPropertyMetadataDto, PropertyMetadata>()
                .ConstructUsing((src, ctx) => { throw new Exception("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.PropertyType, opt => opt.MapFrom(src => SerializationHelper.TypeFromString(src.Type)))
                .ForMember(dst => dst.EnumValues, opt => opt.Ignore())
                .ForMember(dst => dst.DefaultValue, opt => opt.Ignore())
                .AfterMap((childPropertyDto, property, context) =>
                {
                    // A non-enum DTO, or an enum DTO without values, leaves the model with an
                    // empty EnumValues list.
                    if (childPropertyDto.IsEnum && childPropertyDto.EnumValues != null)
                    {
                        property.EnumValues.SynchronizeWith(
                            childPropertyDto.EnumValues,
                            null,
                            src =>
                            {
                                // Each value is deserialized with its own stored type name,
                                // serialization method and dimension.
                                Type propertyValueType = SerializationHelper.TypeFromString(src.Type);
                                return new EnumValue
                                {
                                    DisplayName = src.DisplayName,
                                    Description = src.Description,
                                    DefaultOrdering = src.DefaultOrdering,
                                    Value = SerializationHelper.PropertyValueFromString(src.Value, propertyValueType, src.SerilizationMethod, src.Dimension)
                                };
                            });
                    }
                    else
                    {
                        property.EnumValues.Clear();
                    }

                    // Read the property default value (type information is present : deserialization is straightforward)
                    if (childPropertyDto.DefaultValue != null)
                    {
                        var defaultValueType = SerializationHelper.TypeFromString(childPropertyDto.DefaultValue.Type);
                        property.DefaultValue = SerializationHelper.PropertyValueFromString(childPropertyDto.DefaultValue.Value, defaultValueType,
                            childPropertyDto.DefaultValue.SerilizationMethod, childPropertyDto.DefaultValue.Dimension);
                    }
                })
                ;
        }

        #endregion
    }

    
}
