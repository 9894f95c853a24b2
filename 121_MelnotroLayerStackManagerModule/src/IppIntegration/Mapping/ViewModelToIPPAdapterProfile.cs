/*
 * Configures AutoMapper to fill a drill span adapter from three sources: a layer stack, layer
 * stack info and the drill spans main view model. Each map sets only its own members and ignores
 * the rest, so applying them one after another to the same adapter builds it up without earlier
 * values being overwritten. Every map sets the adapter's Initializing flag before copying and
 * clears it afterwards.
 */
using System.Linq;
using AutoMapper;
using System;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    public partial class ViewModelToIPPAdapterProfile : Profile
    {
        public ViewModelToIPPAdapterProfile()
        {
            // With this set, a null source collection maps to null instead of an empty collection,
            // and null source values stay null on the destination.
            AllowNullCollections = true;
            AllowNullDestinationValues = true;

            // Each call adds one group of maps to this profile.
            RegisterStackupMapping();
            RegisterImpedanceMapping();
            RegisterViaSpanMapping();
            RegisterDrillSpanMapping();
        }
        private void RegisterDrillSpanMapping()
        {
            // Copies only the flex flag and the stack name.
            CreateMap<ILayerStack, Adapters.DrillSpanEntityAdapter>()
            .BeforeMap((model, adapter) => adapter.Initializing = true)
            .ForMember(dst => dst.IsFlex, opt => opt.MapFrom(x => x.IsFlex))
            .ForMember(dst => dst.StackName, opt => opt.MapFrom(x => x.Name))
            .AfterMap((model, adapter) => adapter.Initializing = false)
            .ForAllOtherMembers(opt => opt.Ignore());

            // Copies layer counts and thicknesses. Counts come from the Count of the electric and
            // isolation info collections.
            CreateMap<ILayerStackInfo, Adapters.DrillSpanEntityAdapter>()
                .BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.ElectricLayersCount, opt => opt.MapFrom(x => x.ElectricLayersInfo.Count))
                .ForMember(dst => dst.IsolationLayersCount, opt => opt.MapFrom(x => x.IsolationLayersInfo.Count))
                .ForMember(dst => dst.ElectricLayersThickness, opt => opt.MapFrom(x => x.ElectricLayersThickness))
                .ForMember(dst => dst.IsolationLayersThickness, opt => opt.MapFrom(x => x.IsolationLayersThickness))
                .ForMember(dst => dst.TotalThickness, opt => opt.MapFrom(x => x.TotalThickness))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());

            // Every span-specific member is guarded by SelectedDrillSpan. With no selection,
            // IsDrillSpanSelected is false, the source span, name, layer ids, reason and layer
            // list become null, and both symmetry flags become false, so an earlier selection is
            // cleared. The layer ids are cast to Guid? so each conditional has a type that can
            // hold null. Available start and stop layers are copied into a new ConductiveLayerItem
            // array holding only Id and DisplayName.
            CreateMap<UI.ViewModels.DrillSpansMainViewModel, Adapters.DrillSpanEntityAdapter>()
                .BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.LibraryCompliance, opt => opt.MapFrom(x => x.Document.Stackup.LibraryCompliance))
                .ForMember(dst => dst.IsRigidFlex, opt => opt.MapFrom(x => x.IsRigidFlex))
                .ForMember(dst => dst.IsPrinted, opt => opt.MapFrom(x => x.IsPrintedType))
                .ForMember(dst => dst.StackSymmetry, opt => opt.MapFrom(x => x.Document.Stackup.IsSymmetric))
                .ForMember(dst => dst.RoughnessModelType, opt => opt.MapFrom(x => x.Document.Stackup.RoughnessModelType))
                .ForMember(dst => dst.RoughnessFactorModelSR, opt => opt.MapFrom(x => x.Document.Stackup.RoughnessFactorModelSR))
                .ForMember(dst => dst.RoughnessFactorModelRF, opt => opt.MapFrom(x => x.Document.Stackup.RoughnessFactorModelRF))
                .ForMember(dst => dst.IsDrillSpanSelected, opt => opt.MapFrom(x => x.SelectedDrillSpan != null))
                .ForMember(dst => dst.SourceDrillSpan, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.SourceDrillSpan : null))
                .ForMember(dst => dst.Name, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.DisplayName : null))
                .ForMember(dst => dst.StartLayerId, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? (Guid?)x.SelectedDrillSpan.StartLayerId : null))
                .ForMember(dst => dst.StopLayerId, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? (Guid?)x.SelectedDrillSpan.StopLayerId : null))
                .ForMember(dst => dst.IsSymmetric, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.IsSymmetric : false))
                .ForMember(dst => dst.CanBeSymmetric, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.CanBeSymmetric : false))
                .ForMember(dst => dst.CanNotBeSymmetricReason, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.CanNotBeSymmetricReason : null))
                .ForMember(dst => dst.AvailableDrillSpanStartStopLayers, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.AvailableDrillSpanStartStopLayers.Select(i => new Adapters.ConductiveLayerItem { Id = i.Id, DisplayName = i.DisplayName }).ToArray() : null))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());
        }
    }
}
