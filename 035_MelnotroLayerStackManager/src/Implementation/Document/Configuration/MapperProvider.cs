/*
 * Defines two AutoMapper profiles and a provider that registers one mapper for each profile under
 * the names in Config. The material schema profile turns library property definitions into
 * PropertyDefinition objects with prefixed names. The document data profile copies interface-typed
 * document data onto concrete objects that already exist. It refuses to construct a destination
 * and leaves identities and child collections untouched.
 */
using System;
using AutoMapper;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Implementation.DataSource;

namespace Melnotro.LayerStackManager.Implementation.Document.Configuration
{
    internal class MaterialSchemaMappingProfile : Profile
    {
        public MaterialSchemaMappingProfile()
        {
            // With AllowNullCollections set, a null source collection stays null instead of
            // becoming an empty collection.
            AllowNullCollections      = true;
            AllowNullDestinationValues = true;

            // If the source PropertyName is "Er" and the display name is null when cast to string,
            // the result has PropertyName "Material.Er" and DisplayName "Er", the unprefixed name.
            CreateMap<IPropertyDefinition, PropertyDefinition>()
                .ForMember(dst => dst.PropertyName,
                    opt => opt.MapFrom(
                        src => Config.ImportedMaterialPropertyNamePrefix + src.PropertyName)
                )
                .ForMember(dst => dst.DisplayName,
                    opt => opt.MapFrom(
                        src => (LString)((string)src.DisplayName ?? src.PropertyName))
                );
        }
    }

    internal class DocumentDataMappingProfile : Profile
    {
        public DocumentDataMappingProfile()
        {
            AllowNullCollections       = true;
            AllowNullDestinationValues = true;

            // Every ConstructUsing in this profile throws, so these maps only work as Map(source,
            // existingDestination). Here Properties is skipped by the member mapping and rebuilt
            // in AfterMap. A source property matches a destination property when its name equals
            // the destination Id.Name. An unmatched source property gets a new PropertyMetadata
            // whose PropertyId comes from the extended type id, the extension id and the property
            // name. A matched pair is mapped in place through the context mapper.
            CreateMap<ITypeExtensionMetadata, TypeExtensionMetadata>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .IgnoreWellKnown()
                .ForMember(dst => dst.Id, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .AfterMap((src, dst, ctx) => dst.Properties.SynchronizeWith(src.Properties.Dictionary,
                    (srcProp, dstProp) => srcProp.PropertyName == dstProp.Id.Name,
                    srcProp => new PropertyMetadata(new PropertyId(src.ExtendedTypeId, src.Id, srcProp.PropertyName)),
                    null,
                    (srcProp, dstProp) => ctx.Mapper.Map(srcProp, dstProp)));

            // Construction throws here as well, so a PropertyMetadata reaches the nested map above
            // only as an existing or factory-made destination.
            CreateMap<IPropertyDefinition, PropertyMetadata>()
                .ConstructUsing((src, ctx) => { throw new Exception("Construction with mapping is not allowed"); })
                .IgnoreWellKnown();

            // The ignored identity, stackup, feature set and vault members keep their destination
            // values. Only the other members are copied.
            CreateMap<IStackupDocumentData, StackupDocumentData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.DocumentId,  opt => opt.Ignore())
                .ForMember(dst => dst.Stackup,     opt => opt.Ignore())
                .ForMember(dst => dst.FeatureSet,  opt => opt.Ignore())
                .ForMember(dst => dst.VaultItemGuid,     opt => opt.Ignore())
                .ForMember(dst => dst.VaultRevisionGuid, opt => opt.Ignore())
                .ForMember(dst => dst.VaultGuid,         opt => opt.Ignore());

            // The nested stacks, impedance profiles, transmission lines, templates and branches
            // are not updated by this map.
            CreateMap<IStackupData, StackupData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Stacks,             opt => opt.Ignore())
                .ForMember(dst => dst.ImpedanceProfiles,  opt => opt.Ignore())
                .ForMember(dst => dst.TransmissionLines,  opt => opt.Ignore())
                .ForMember(dst => dst.StackTemplates,     opt => opt.Ignore())
                .ForMember(dst => dst.Branches,           opt => opt.Ignore());

            CreateMap<ILayerStackData, LayerStackData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,          opt => opt.Ignore())
                .ForMember(dst => dst.Layers,      opt => opt.Ignore())
                .ForMember(dst => dst.ViaSpans,    opt => opt.Ignore())
                .ForMember(dst => dst.DrillSpans,  opt => opt.Ignore());

            CreateMap<IDrillSpanData, DrillSpanData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,     opt => opt.Ignore());
            
            CreateMap<IImpedanceProfileData, ImpedanceProfileData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,     opt => opt.Ignore());

            // The cast means the source must also implement IEntityDefinition, or mapping throws
            // InvalidCastException. Its properties then replace the layer's properties through
            // SynchronizeWith rather than through member mapping.
            CreateMap<ILayerData, LayerData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,         opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .AfterMap((src, dst) => dst.Properties.SynchronizeWith(((IEntityDefinition)src).Properties));

            CreateMap<ITransmissionLineData, TransmissionLineData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,     opt => opt.Ignore());
            
            CreateMap<IViaSpanData, ViaSpanData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,     opt => opt.Ignore());

            // Branch sections, and the stacks inside each section below, are skipped just like the
            // other child collections.
            CreateMap<IBranchData, BranchData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,         opt => opt.Ignore())
                .ForMember(dst => dst.BranchSections, opt => opt.Ignore());

            CreateMap<IBranchSectionData, BranchSectionData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,     opt => opt.Ignore())
                .ForMember(dst => dst.Stacks, opt => opt.Ignore());

            CreateMap<IBranchSectionStackData, BranchSectionStackData>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); })
                .ForMember(dst => dst.Id,     opt => opt.Ignore());
        }
    }

    internal class MapperProvider : Melnotro.Infrastructure.Mapping.MapperProvider
    {
        public MapperProvider()
        {
            // Each profile gets its own MapperConfiguration, so one mapper cannot see the type
            // maps of the other.
            RegisterMapper(new AutoMapperWrapper(new MapperConfiguration(config => 
                config.AddProfile(new MaterialSchemaMappingProfile()))), 
                Config.MaterialSchemaMapping);

            RegisterMapper(new AutoMapperWrapper(new MapperConfiguration(config => 
                config.AddProfile(new DocumentDataMappingProfile()))),
                Config.DocumentDataMapping);
        }
    }
}
