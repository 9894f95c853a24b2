/*
 * Builds the AutoMapper rules that turn TypeExtensionMetadata and PropertyMetadata models back
 * into DTOs, the reverse of DtoToModelMappingProfile. Member mapping covers the simple fields,
 * while properties, enumeration values and default values are written in AfterMap steps. Values
 * are serialized to strings with SerializationHelper. Each value is stored together with its
 * runtime type name, its serialization method and, for a DimValue, its dimension, which is what
 * the DTO-to-model side reads back.
 */
#region using directives

using System.Linq;

using AutoMapper;

using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Globalization;
using Melnotro.LayerStackManager.Implementation.DataSource;

#endregion
namespace Melnotro.LayerStackManager.Implementation.TypeExtensionService.Configuration
{
    internal class ModelToDtoMappingProfile : Profile
    {
        #region Constructors

        public ModelToDtoMappingProfile()
            : base()
        {
            // Null model collections and null values stay null in the DTO.
            AllowNullCollections = true;
            AllowNullDestinationValues = true;

            CreateMap<LString, LString>()
                .ConvertUsing(src => src);

            CreateMap<TypeExtensionMetadata, TypeExtensionMetadataDto>()
                .ForMember(dst => dst.IsMetadataReadOnly, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .AfterMap((typeExtension, typeExtensionDto, context) =>
                {
                    typeExtensionDto.Properties = new ChildPropertyMetadataCollection(typeExtension.Properties.Select(p => context.Mapper.Map<ChildPropertyMetadataDto>(p)));
                })
                ;

            CreateMap<PropertyMetadata, ChildPropertyMetadataDto>()
                .ForMember(dst => dst.IsMetadataReadOnly, opt => opt.Ignore())
                .ForMember(dst => dst.Name, opt => opt.MapFrom(src => src.Id.Name))
                .ForMember(dst => dst.Type, opt => opt.MapFrom(src => SerializationHelper.TypeToString(src.PropertyType)))
                .ForMember(dst => dst.EnumValues, opt => opt.Ignore())
                .ForMember(dst => dst.DefaultValue, opt => opt.Ignore())
                .AfterMap((property, propertyDto, context) =>
                {
                    // Write the enumeration here to avoid writing the corresponding discriminator of the EnumValue
                    if (property.IsEnum)
                    {
                        // Each enum value's type name comes from the value's runtime type, falling
                        // back to the declared PropertyType when the value is null. Dimension is
                        // set only for a DimValue.
                        var enumValuesDto = property.EnumValues.Select(x =>
                        {
                            PropertyValueSerializationMethod valueSerializationMethod;
                            string serializedString = SerializationHelper.PropertyValueToString(x.Value, out valueSerializationMethod);
                            return new EnumValueDto
                            {
                                DisplayName = x.DisplayName,
                                Description = x.Description,
                                DefaultOrdering = x.DefaultOrdering,
                                Type = SerializationHelper.TypeToString((((object)x.Value)?.GetType() ?? property.PropertyType)),
                                Value = serializedString,
                                SerilizationMethod = valueSerializationMethod,
                                Dimension = ((object)x.Value) is DimValue enumDimValue ? enumDimValue.DimUnit.Dimension : (Dimension?)null
                            };
                        });
                        propertyDto.EnumValues = new EnumValueCollection(enumValuesDto);
                    }
                    else
                    {
                        // Non-enum properties get null EnumValues rather than an empty collection.
                        propertyDto.EnumValues = null;
                    }

                    // Write the property default value
                    if (property.DefaultValue != null)
                    {
                        // The default value's type name is taken from its runtime type. For
                        // example, a DimValue default is written with DimValue's type name and its
                        // unit's Dimension, so reading it back does not depend on PropertyType.
                        PropertyValueSerializationMethod defaultValueSerializationMethod;
                        var defaultValueSerialized = SerializationHelper.PropertyValueToString(property.DefaultValue, out defaultValueSerializationMethod);
                        propertyDto.DefaultValue = new PropertyValueDto
                        {
                            Type = SerializationHelper.TypeToString(property.DefaultValue.GetType()),
                            Value = defaultValueSerialized,
                            SerilizationMethod = defaultValueSerializationMethod,
                            Dimension = property.DefaultValue is DimValue defaultDimValue ? defaultDimValue.DimUnit.Dimension : (Dimension?)null
                        };

                    }
                })
                ;
        }

        #endregion
    }
}
