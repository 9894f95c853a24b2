/*
 * Copies the currently selected via span and drill span out of the main view models into adapter
 * objects, using AutoMapper. Only the selected span is read. When nothing is selected, the layer
 * ids and the lists all map to null. The start and end reference lists are both projected from the
 * same set of available start/stop layers.
 */
using System.Linq;
using AutoMapper;
using Melnotro.LayerStackManager.Integrations.ViaSpan;
using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    public partial class ViewModelToIPPAdapterProfile : Profile
    {
        /// <summary>
        /// The constructor registers both maps. Destination members not named in a ForMember call
        /// are left to AutoMapper's matching by name.
        /// </summary>
        public ViewModelToIPPAdapterProfile()
        {
            // The start and end reference lists get separate arrays built from the same source, so
            // the two never share an instance. Each via type is copied as a Value and DisplayName
            // pair.
            CreateMap<ViaSpansMainViewModel, ViaSpanEntityAdapter>()
                .ForMember(d => d.StartLayerId, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.StartLayerId : (System.Guid?)null))
                .ForMember(d => d.StopLayerId, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.StopLayerId : (System.Guid?)null))
                .ForMember(d => d.ReferenceLayerStartLayers, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.AvailableViaSpanStartStopLayers.Select(i=> new ConductiveLayerItem { Id = i.Id , DisplayName = i.DisplayName }).ToArray() : null))
                .ForMember(d => d.ReferenceLayerEndLayers, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.AvailableViaSpanStartStopLayers.Select(i => new ConductiveLayerItem { Id = i.Id, DisplayName = i.DisplayName }).ToArray() : null))
                .ForMember(d => d.SupportedViaTypes, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.AvailableViaTypes.Select(i => new ViaSpanItem { Value = i.Value, DisplayName = i.DisplayName }).ToArray() : null));

            // This works like the via map but has no via-type list. A null SelectedDrillSpan gives
            // null ids and null lists, not empty arrays.
            CreateMap<DrillSpansMainViewModel, DrillSpanEntityAdapter>()
                .ForMember(d => d.StartLayerId, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.StartLayerId : (System.Guid?)null))
                .ForMember(d => d.StopLayerId, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.StopLayerId : (System.Guid?)null))
                .ForMember(d => d.ReferenceLayerStartLayers, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.AvailableDrillSpanStartStopLayers.Select(i=> new ConductiveLayerItem { Id = i.Id , DisplayName = i.DisplayName }).ToArray() : null))
                .ForMember(d => d.ReferenceLayerEndLayers, opt => opt.MapFrom(x => x.SelectedDrillSpan != null ? x.SelectedDrillSpan.AvailableDrillSpanStartStopLayers.Select(i => new ConductiveLayerItem { Id = i.Id, DisplayName = i.DisplayName }).ToArray() : null));
        }
    }
}
