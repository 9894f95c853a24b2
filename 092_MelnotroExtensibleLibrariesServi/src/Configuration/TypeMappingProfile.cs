/*
 * Defines AutoMapper profiles that turn metadata and entity objects into Dto objects, and copy
 * PropertyMetadata onto other PropertyMetadata. In the DC-to-Dto profile, the read-only flags come
 * from the injected authorization manager, which is queried with each source item's Id.
 * Collections and values are left out of automatic mapping and are built in AfterMap. There, each
 * value is serialized to a string, and the serialization method, runtime type name and, for
 * dimensional values, the dimension are recorded with it. Nested PropertyMetadata items are mapped
 * through context.Mapper, so they use the PropertyMetadata map defined in the same profile.
 */
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.Service.Security;
using Melnotro.ExtensibleLibraries.Utils;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data.Dimensional.Serialization;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using AutoMapper;

namespace Melnotro.ExtensibleLibraries.Service.Configuration
{
	/// <summary>
	/// The authorization manager is captured by the mapping lambdas, so the read-only checks run
	/// each time an object is mapped, not when the profile is built.
	/// </summary>
	internal class DCToDtoMappingProfile : Profile
	{
		public DCToDtoMappingProfile(IAuthorizationManager authorizationManager)
		{
			// These settings let null source collections map to null instead of empty collections,
			// and allow null values on destination members.
			AllowNullCollections = true;
			AllowNullDestinationValues = true;

			//TypeMetadata -> TypeMetadataDto
			CreateMap<TypeMetadata, TypeMetadataDto>()
				.ForMember(dst => dst.IsMetadataReadOnly, opt =>
				{
					opt.MapFrom(src => authorizationManager.IsTypeReadOnly(src.Id));
				})
				.ForMember(dst => dst.DisplayNameProperties, opt => opt.Ignore())
				.ForMember(dst => dst.ShortDisplayNameProperties, opt => opt.Ignore())
				.ForMember(dst => dst.Properties, opt => opt.Ignore())
				.AfterMap((type, typeDto, context) =>
				{
					typeDto.DisplayNameProperties = new PropertyNameCollection(type.DisplayNameProperties);
					typeDto.ShortDisplayNameProperties = new PropertyNameCollection(type.ShortDisplayNameProperties);
					// Each child property is mapped one at a time through context.Mapper, which
					// applies the PropertyMetadata to ChildPropertyMetadataDto map defined below.
					typeDto.Properties = new ChildPropertyMetadataCollection(type.Properties.Select(p => context.Mapper.Map<ChildPropertyMetadataDto>(p)));
				});

			//TypeExtensionMetadata -> TypeExtensionMetadataDto
			CreateMap<TypeExtensionMetadata, TypeExtensionMetadataDto>()
				.ForMember(dst => dst.IsMetadataReadOnly, opt =>
				{
					opt.MapFrom(src => authorizationManager.IsTypeExtensionReadOnly(src.Id));
				})
				.ForMember(dst => dst.Properties, opt => opt.Ignore())
				.AfterMap((typeExtension, typeExtensionDto, context) =>
				{
					typeExtensionDto.Properties = new ChildPropertyMetadataCollection(typeExtension.Properties.Select(p => context.Mapper.Map<ChildPropertyMetadataDto>(p)));
				});

			//PropertyMetadata -> ChildPropertyMetadataDto
			CreateMap<PropertyMetadata, ChildPropertyMetadataDto>()
				.ForMember(dst => dst.IsMetadataReadOnly, opt =>
				{
					opt.MapFrom(src => authorizationManager.IsPropertyReadOnly(src.Id));
				})
				.ForMember(dst => dst.Name, opt => opt.MapFrom(src => src.Id.Name))
				.ForMember(dst => dst.Type, opt => opt.MapFrom(src => SerializationHelper.TypeToString(src.PropertyType)))
				.ForMember(dst => dst.EnumValues, opt => opt.Ignore())
				.ForMember(dst => dst.DefaultValue, opt => opt.Ignore())
				.AfterMap((property, childPropertyDto, context) =>
				{
					// Non-enum properties get EnumValues set to null explicitly, since the member
					// is ignored by automatic mapping.
					if (!property.IsEnum)
					{
						childPropertyDto.EnumValues = null;
					}
					else
					{
						var enumValues = property.EnumValues.Select(x =>
						{
							// The serialization method is returned through the out parameter and
							// stored next to the string, so the value's encoding travels with it.
							string value = SerializationHelper.PropertyValueToString(x.Value, out PropertyValueSerializationMethod serializationMethod);
							// When an enum value is null, Type falls back to the property's
							// declared type. Dimension is set only when the value implements
							// IDimValue and is null otherwise.
							var enumValueDto = new EnumValueDto
							{
								DisplayName = x.DisplayName,
								Description = x.Description,
								DefaultOrdering = x.DefaultOrdering,
								Type = SerializationHelper.TypeToString(x.Value?.GetType() ?? property.PropertyType),
								Value = value,
								SerilizationMethod = serializationMethod,
								Dimension = ((x.Value as IDimValue)?.DimUnit.Dimension)
							};
							return enumValueDto;
						});
						childPropertyDto.EnumValues = new EnumValueCollection(enumValues);
					}

					// When there is no default value, DefaultValue is left unset. Type is taken
					// from the default's runtime type, not from the declared PropertyType.
					if (property.DefaultValue != null)
					{
						string value = SerializationHelper.PropertyValueToString(property.DefaultValue, out PropertyValueSerializationMethod serializationMethod);
						childPropertyDto.DefaultValue = new PropertyValueDto
						{
							Type = SerializationHelper.TypeToString(property.DefaultValue.GetType()),
							Value = value,
							SerilizationMethod = serializationMethod,
							Dimension = ((property.DefaultValue as IDimValue)?.DimUnit.Dimension)
						};
					}
				});

			//Entity -> EntityDto
			CreateMap<Entity, EntityDto>()
				.ForMember(dst => dst.IsReadOnly, opt =>
				{
					opt.MapFrom(src => authorizationManager.IsEntityReadOnly(src.Id));
				})
				.ForMember(dst => dst.Properties, opt => opt.Ignore())
				.AfterMap((entity, entityDto, context) =>
				{
					// Entries with null values are dropped. For example, {A: 5, B: null} yields a
					// single PropertyValueDto, for A, and its Type comes from the value's runtime
					// type.
					var properties = entity.Properties.Where(kv => kv.Value != null).Select(kv =>
					{
						string serializedValue = SerializationHelper.PropertyValueToString(kv.Value, out PropertyValueSerializationMethod serializationMethod);
						return new PropertyValueDto
						{
							Name = kv.Key,
							Type = SerializationHelper.TypeToString(kv.Value.GetType()),
							Value = serializedValue,
							SerilizationMethod = serializationMethod,
							Dimension = ((kv.Value as IDimValue)?.DimUnit.Dimension)
						};
					});
					entityDto.Properties = new PropertyValueCollection(properties);
				});

			//EntityExtension -> EntityExtensionDto
			CreateMap<EntityExtension, EntityExtensionDto>()
				.ForMember(dst => dst.IsReadOnly, opt =>
				{
					opt.MapFrom(src => authorizationManager.IsEntityExtensionReadOnly(src.Id));
				})
				.ForMember(dst => dst.Properties, opt => opt.Ignore())
				.AfterMap((entityExtension, entityExtensionDto, context) =>
				{
					// Builds the extension's properties the same way as for entities: null values
					// are skipped and each remaining value is serialized with its method, type and
					// dimension.
					var properties = entityExtension.Properties.Where(kv => kv.Value != null).Select(kv =>
					{
						string serializedValue = SerializationHelper.PropertyValueToString(kv.Value, out PropertyValueSerializationMethod serializationMethod);
						return new PropertyValueDto
						{
							Name = kv.Key,
							Type = SerializationHelper.TypeToString(kv.Value.GetType()),
							Value = serializedValue,
							SerilizationMethod = serializationMethod,
							Dimension = ((kv.Value as IDimValue)?.DimUnit.Dimension)
						};
					});
					entityExtensionDto.Properties = new PropertyValueCollection(properties);
				});
		}
	}

	internal class DCToDCMappingProfile : Profile
	{
		public DCToDCMappingProfile()
		{
			AllowNullCollections = true;
			AllowNullDestinationValues = true;

			// The destination is built with the source's Id, because PropertyMetadata is
			// constructed from an Id.
			CreateMap<PropertyMetadata, PropertyMetadata>()
				.ConstructUsing(src => new PropertyMetadata(src.Id))
				.IgnoreWellKnown()
				.ForMember(dst => dst.EnumValues, opt => opt.Ignore())
				.AfterMap((srcProperty, dstProperty, context) =>
				{
					// EnumValues is ignored by member mapping; instead, the destination's existing
					// collection is synchronized with the source, so the collection instance is
					// not replaced.
					dstProperty.EnumValues.SynchronizeWith(srcProperty.EnumValues);
				});
		}
	}
}
