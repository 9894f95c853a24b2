/*
 * Converts incoming DTOs into the service's data classes by registering AutoMapper maps for type
 * metadata, type extensions, child property metadata, entities and entity extensions. Each map
 * builds its target with an id-taking constructor, has AutoMapper ignore the collection members,
 * and fills them in an AfterMap that calls SynchronizeWith on the destination collection.
 * PropertyMetadata instances are created by the type and type extension maps with a PropertyId,
 * and context.Mapper then maps each ChildPropertyMetadataDto onto them. Values that arrive as
 * strings are turned into typed values by SerializationHelper.
 */
using System;
using System.Linq;
using AutoMapper;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping.AutoMapper;

namespace Melnotro.ExtensibleLibraries.Service.Configuration
{
	internal class DtoToDCMappingProfile : Profile
	{
		public DtoToDCMappingProfile()
		{
			// Null source collections and null source values map to null, instead of AutoMapper
			// putting in empty collections or defaults.
			AllowNullCollections = true;
			AllowNullDestinationValues = true;

			// The three collection members are skipped by AutoMapper and updated in the AfterMap.
			CreateMap<TypeMetadataDto, TypeMetadata>()
				.ConstructUsing(
					src => new TypeMetadata(src.Id)
				)
				.IgnoreWellKnown()
				.ForMember(
					dst => dst.ShortDisplayNameProperties, 
					opt => opt.Ignore()
				)
				.ForMember(
					dst => dst.DisplayNameProperties, 
					opt => opt.Ignore()
				)
				.ForMember(
					dst => dst.Properties, 
					opt => opt.Ignore()
				)
				.AfterMap(
					(typeDto, type, context) =>
					{
						type.ShortDisplayNameProperties.SynchronizeWith(typeDto.ShortDisplayNameProperties);
						type.DisplayNameProperties.SynchronizeWith(typeDto.DisplayNameProperties);

						if (typeDto.Properties != null)
						{
							// DTO properties are keyed by PropertyId(type id, null, name), so two
							// DTO properties with the same name make ToDictionary throw an
							// ArgumentException. SynchronizeWith receives an always-true
							// predicate, a factory that creates a PropertyMetadata with that same
							// id, and a callback that maps the DTO onto a given PropertyMetadata
							// through context.Mapper. When Properties is null, the destination
							// collection is left as it is.
							type.Properties.SynchronizeWith(
								typeDto.Properties.ToDictionary(x => new PropertyId(typeDto.Id, null, x.Name)),
								(propertyMetadataDto, property) => true,
								propertyMetadataDto => new PropertyMetadata(new PropertyId(typeDto.Id, null, propertyMetadataDto.Name)),
								null,
								(propertyMetadataDto, property) => context.Mapper.Map<ChildPropertyMetadataDto, PropertyMetadata>(propertyMetadataDto, property),
								null,
								null,
								null,
								null
							);
						}
					}
				);

			CreateMap<TypeExtensionMetadataDto, TypeExtensionMetadata>()
				.ConstructUsing(
					src => new TypeExtensionMetadata(src.Id)
				)
				.IgnoreWellKnown()
				.ForMember(
					dst => dst.Properties, 
					opt => opt.Ignore()
				)
				.AfterMap(
					(typeExtensionDto, typeExtension, context) =>
					{
						if (typeExtensionDto.Properties != null)
						{
							// Works as for types, but the key includes both the extended type id
							// and the extension's own id. For example, property "Width" of
							// extension E on type T is keyed (T, E, "Width").
							typeExtension.Properties.SynchronizeWith(
								typeExtensionDto.Properties.ToDictionary(x => new PropertyId(typeExtensionDto.ExtendedTypeId, typeExtensionDto.Id, x.Name)),
								(propertyMetadataDto, property) => true,
								propertyMetadataDto => new PropertyMetadata(new PropertyId(typeExtensionDto.ExtendedTypeId, typeExtensionDto.Id, propertyMetadataDto.Name)),
								null,
								(propertyMetadataDto, property) => context.Mapper.Map<ChildPropertyMetadataDto, PropertyMetadata>(propertyMetadataDto, property),
								null,
								null,
								null,
								null
							);
						}
					}
				);

			// Construction throws, so this map can only fill an existing PropertyMetadata through
			// Map(source, destination), as the type and type extension maps do. PropertyType is
			// parsed from the DTO's Type string.
			CreateMap<ChildPropertyMetadataDto, PropertyMetadata>()
				.ConstructUsing((src, ctx) => { throw new Exception("Construction with mapping is not allowed"); })
				.IgnoreWellKnown()
				.ForMember(dst => dst.PropertyType, opt => opt.MapFrom(src => SerializationHelper.TypeFromString(src.Type)))
				.ForMember(dst => dst.EnumValues, opt => opt.Ignore())
				.ForMember(dst => dst.DefaultValue, opt => opt.Ignore())
				.AfterMap(
					(childPropertyDto, property, context) =>
					{
						// A dimension already set on the property is kept. Otherwise it comes from
						// the descriptor registered for PropertyType, then from the unit
						// registered for it. If neither repository has the type, it stays null.
						if (property.Dimension == null)
						{
							IDimDescriptor descriptor;
							if (DimUnitRepository.DescriptorsByType.TryGetValue(property.PropertyType, out descriptor))
							{
								property.Dimension = descriptor.Dimension;
							}
							else
							{
								IDimUnit unit;
								if (DimUnitRepository.UnitsByType.TryGetValue(property.PropertyType, out unit))
								{
									property.Dimension = unit.Dimension;
								}
							}
						}

						// Enum values are rebuilt only for enum properties that have a value list.
						// Each entry is parsed with its own type, serialization method and
						// dimension. In every other case the list is emptied.
						if (childPropertyDto.IsEnum && childPropertyDto.EnumValues != null)
						{
							property.EnumValues.SynchronizeWith(
								childPropertyDto.EnumValues,
								null,
								enumValueDto =>
								{
									var type = SerializationHelper.TypeFromString(enumValueDto.Type);
									return new EnumValue
									{
										DisplayName = enumValueDto.DisplayName,
										Description = enumValueDto.Description,
										DefaultOrdering = enumValueDto.DefaultOrdering,
										Value = SerializationHelper.PropertyValueFromString(enumValueDto.Value, type, enumValueDto.SerilizationMethod, enumValueDto.Dimension)
									};
								},
								null,
								null,
								null,
								null
							);
						}
						else
						{
							property.EnumValues.Clear();
						}

						// If the DTO has no default value, the property's current DefaultValue is
						// kept and not reset.
						if (childPropertyDto.DefaultValue != null)
						{
							var defaultValueType = SerializationHelper.TypeFromString(childPropertyDto.DefaultValue.Type);
							property.DefaultValue = SerializationHelper.PropertyValueFromString(
								childPropertyDto.DefaultValue.Value,
								defaultValueType,
								childPropertyDto.DefaultValue.SerilizationMethod,
								childPropertyDto.DefaultValue.Dimension
							);
						}
					}
				);

			CreateMap<EntityDto, Entity>()
				.ConstructUsing(
					src => new Entity(src.Id)
				)
				.IgnoreWellKnown()
				.ForMember(
					dst => dst.Properties, 
					opt => opt.Ignore()
				)
				.AfterMap(
					(entityDto, entity, context) =>
					{
						if (entityDto.Properties != null)
						{
							// Each property name maps to its parsed typed value, and duplicate
							// names make ToDictionary throw. A null Properties list leaves the
							// entity's properties unchanged.
							var properties = entityDto.Properties.ToDictionary(
								x => x.Name,
								x =>
								{
									var type = SerializationHelper.TypeFromString(x.Type);
									return SerializationHelper.PropertyValueFromString(x.Value, type, x.SerilizationMethod, x.Dimension);
								}
							);
							entity.Properties.SynchronizeWith(properties);
						}
					}
				);

			CreateMap<EntityExtensionDto, EntityExtension>()
				.ConstructUsing(
					src => new EntityExtension(src.Id)
				)
				.IgnoreWellKnown()
				.ForMember(
					dst => dst.Properties, 
					opt => opt.Ignore()
				)
				.AfterMap(
					(entityExtensionDto, entityExtension, context) =>
					{
						if (entityExtensionDto.Properties != null)
						{
							// Parsed the same way as entity properties.
							var properties = entityExtensionDto.Properties.ToDictionary(
								x => x.Name,
								x =>
								{
									var type = SerializationHelper.TypeFromString(x.Type);
									return SerializationHelper.PropertyValueFromString(x.Value, type, x.SerilizationMethod, x.Dimension);
								}
							);
							entityExtension.Properties.SynchronizeWith(properties);
						}
					}
				);
		}
	}
}
