/*
 * Defines AutoMapper rules that copy API-side interface objects (type, property and entity
 * definitions, enum values, unit preferences) onto the data source's own classes. The type,
 * property and entity maps refuse to build a new destination, so callers must map onto an instance
 * they already hold; unit preferences are instead built from the source.
 */
using System;
using AutoMapper;
using Melnotro.ExtensibleLibraries.Contracts;
using Melnotro.Infrastructure.Globalization;
using Melnotro.ExtensibleLibraries.DataSource.Implementation;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.DataSource.Extensibility;

namespace Melnotro.ExtensibleLibraries.DataSource.Configuration
{
    class ApiToDCMappingProfile : Profile
    {
        public ApiToDCMappingProfile()
        {
            //Initialize the ApiToDCMappingProfile class, Create the mappings..
            AllowNullDestinationValues = true;
            // Together with the line above, a null source member or collection stays null in the
            // destination instead of becoming an empty collection or default object.
            AllowNullCollections = true;

            // Returns the source LString itself, so localized strings are shared rather than
            // rebuilt member by member.
            CreateMap<LString, LString>()
               .ConvertUsing(src => src);
            // Any map that would create a TypeMetadata throws, so only mapping onto an existing
            // object works; the ignored members are left as the destination has them.
            CreateMap<ITypeDefinition, TypeMetadata>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.IsMetadataReadOnly, opt => opt.Ignore())
                .ForMember(dst => dst.AggregatedProperties, opt => opt.Ignore())
                .ForMember(dst => dst.BaseType, opt => opt.Ignore())
                .ForMember(dst => dst.TypeExtensions, opt => opt.Ignore())
                .ForMember(dst => dst.InheritedTypes, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .ForMember(dst => dst.LinkedObjects, opt => opt.Ignore());
            CreateMap<IPropertyDefinition, PropertyMetadata>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.IsMetadataReadOnly, opt => opt.Ignore())
                .ForMember(dst => dst.LinkedObjects, opt => opt.Ignore());
            // Unlike the other maps, a new DimUnitPreferences is built by passing the whole source
            // to its constructor.
            CreateMap<IDimUnitPreferences, DimUnitPreferences>()
                .ConstructUsing(src => new DimUnitPreferences(src));
            CreateMap<IEnumValue, DSEnumValue>().IgnoreWellKnown();

            // Same rule as the TypeMetadata map: only an existing Entity can be mapped onto, and
            // its type and property members are left as they are.
            CreateMap<IEntityDefinition, Entity>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.IsReadOnly, opt => opt.Ignore())
                .ForMember(dst => dst.Type, opt => opt.Ignore())
                .ForMember(dst => dst.AggregatedProperties, opt => opt.Ignore())
                .ForMember(dst => dst.RawProperties, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore());
        }
    }
}
