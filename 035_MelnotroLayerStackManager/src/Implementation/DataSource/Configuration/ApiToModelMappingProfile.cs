/*
 * Copies API data interfaces onto existing domain objects for stackups, layer stacks, layers, via
 * and drill spans, impedance profiles, transmission lines and branches. Every map throws from its
 * construction hook, so callers must map onto a destination instance they already hold; letting
 * AutoMapper create one fails with NotSupportedException. Members marked as ignored keep whatever
 * value the destination already has, such as parent ids and child collections. Only layer
 * properties and transmission line electric parameters get custom handling.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;

namespace Melnotro.LayerStackManager.Implementation.DataSource.Configuration
{
    using System;
    using AutoMapper;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.Infrastructure.Mapping.AutoMapper;
    using Melnotro.Infrastructure.Extensions;


    /// <summary>
    /// Contains the AutoMapper profile for the API data to domain model type mappings.
    /// </summary>
    internal class ApiToModelMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiToModelMappingProfile" /> class.
        /// </summary>
        public ApiToModelMappingProfile()
        {
            // With both flags set, a null collection or value in the source arrives as null on the
            // destination, instead of becoming an empty collection or a default object.
            AllowNullCollections = true;
            AllowNullDestinationValues = true;

            // Stack mappings
            CreateMap<IStackupData, Stackup>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.Stacks, opt => opt.Ignore())
                .ForMember(dst => dst.ImpedanceProfiles, opt => opt.Ignore())
                .ForMember(dst => dst.TransmissionLines, opt => opt.Ignore())
                .ForMember(dst => dst.StackTemplates, opt => opt.Ignore())
                .ForMember(dst => dst.Branches, opt => opt.Ignore())
                ;

            // Layers, via spans and drill spans are ignored, so mapping a stack leaves its child
            // collections untouched and they must be filled separately.
            CreateMap<ILayerStackData, LayerStack>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.Type, opt => opt.Ignore())
                .ForMember(dst => dst.Layers, opt => opt.Ignore())
                .ForMember(dst => dst.ViaSpans, opt => opt.Ignore())
                .ForMember(dst => dst.DrillSpans, opt => opt.Ignore())
                .ForMember(dst => dst.LayerStackInfo, opt => opt.Ignore())
                ;

            // Properties is left out of member mapping, so the destination's collection reference
            // is never replaced by the source's. The AfterMap step below updates that existing
            // collection from the source entries instead.
            CreateMap<ILayerData, Layer>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.StackId, opt => opt.Ignore())
                .ForMember(dst => dst.Type, opt => opt.Ignore())
                .ForMember(dst => dst.LayerNumber, opt => opt.Ignore())
                .ForMember(dst => dst.DisplayName, opt => opt.Ignore())
                .ForMember(dst => dst.IsReadOnly, opt => opt.Ignore())
                .ForMember(dst => dst.Properties, opt => opt.Ignore())
                .ForMember(dst => dst.AggregatedProperties, opt => opt.Ignore())
                .AfterMap((src, dst) =>
                {
                    // Runs after all other members are copied. The generic arguments fix the key
                    // type to string and the value types of both sides to object.
                    dst.Properties.SynchronizeWith<string, object, object>(src.Properties);
                })
                ;

            // Both span maps ignore their stack id and lengths, so those keep their current values
            // on the destination span.
            CreateMap<IViaSpanData, ViaSpan>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.StackId, opt => opt.Ignore())
                .ForMember(dst => dst.LayerSpanLength, opt => opt.Ignore())
                .ForMember(dst => dst.ElectricLayerSpanLength, assign => assign.Ignore())
                ;

            CreateMap<IDrillSpanData, DrillSpan>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.StackId, opt => opt.Ignore())
                .ForMember(dst => dst.LayerSpanLength, opt => opt.Ignore())
                .ForMember(dst => dst.ElectricLayerSpanLength, assign => assign.Ignore())
                ;
            
            // No member is ignored explicitly here, so every matching member not covered by
            // IgnoreWellKnown is copied by name.
            CreateMap<IImpedanceProfileData, ImpedanceProfile>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                ;

            // A missing ElectricParameters on the source is replaced by a fresh
            // TLElectricParameters, so this member never becomes null even though null destination
            // values are allowed elsewhere.
            CreateMap<ITransmissionLineData, TransmissionLine>()
            .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
            .IgnoreWellKnown()
            .ForMember(dst => dst.TLConfig, opt => opt.Ignore())
            .ForMember(dst => dst.CalculationError, opt => opt.Ignore())
            .ForMember(dst => dst.ElectricLayersToTopRef, opt => opt.Ignore())
            .ForMember(dst => dst.ElectricLayersToBottomRef, opt => opt.Ignore())
            .ForMember(dst => dst.ElectricParameters, opt => opt.MapFrom(src => src.ElectricParameters ?? new TLElectricParameters()))
            ;

            // Across the branch, section and section-stack maps, child collections and parent ids
            // are ignored, so linking the levels together is left to the code that drives the
            // mapping.
            CreateMap<IBranchData, Branch>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.BranchSections, opt => opt.Ignore());

            CreateMap<IBranchSectionData, BranchSection>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.BranchId, opt => opt.Ignore())
                .ForMember(dst => dst.Stacks, opt => opt.Ignore()); 

            CreateMap<IBranchSectionStackData, BranchSectionStack>()
                .ConstructUsing((src, ctx) => throw new NotSupportedException("Construction with mapping is not allowed"))
                .IgnoreWellKnown()
                .ForMember(dst => dst.BranchSectionId, opt => opt.Ignore()); 

        }

    }
}
