/*
 * Registers three AutoMapper maps that fill a ViaSpanEntityAdapter from three different sources:
 * the layer stack, its layer statistics and the via-span view model. Each map ignores every member
 * it does not list, so mapping one source onto an existing adapter leaves the values written by
 * the other maps in place, and the adapter can be built up in steps. Every map sets the adapter's
 * Initializing flag to true before it assigns members and back to false once they are set, so the
 * adapter can tell a bulk load apart from single edits.
 */
using System.Linq;
using AutoMapper;
using Melnotro.LayerStackManager.UI.ViewModels;
using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;
using Melnotro.Data.Dimensional;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    public partial class ViewModelToIPPAdapterProfile : Profile
    {
        /// <summary>
        /// Registers the three maps on this profile; it has to run before the mapper configuration
        /// built from this profile is used.
        /// </summary>
        private void RegisterViaSpanMapping()
        {
            // Copies only the flex flag, and the stack's Name into StackName. BeforeMap and
            // AfterMap run around the member assignments no matter where they appear in the chain.
            this.CreateMap<ILayerStack, ViaSpanEntityAdapter>()
                .BeforeMap((model, adapter) => adapter.Initializing = true)
                    .ForMember(dst => dst.IsFlex, opt => opt.MapFrom(x => x.IsFlex))
                    .ForMember(dst => dst.StackName, opt => opt.MapFrom(x => x.Name))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());

            // Turns the electric and isolation layer info collections into their Count values, so
            // the adapter holds counts and not the collections; the three thickness values are
            // copied as they are.
            this.CreateMap<ILayerStackInfo, ViaSpanEntityAdapter>()
                .BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.ElectricLayersCount, opt => opt.MapFrom(x => x.ElectricLayersInfo.Count))
                .ForMember(dst => dst.IsolationLayersCount, opt => opt.MapFrom(x => x.IsolationLayersInfo.Count))
                .ForMember(dst => dst.ElectricLayersThickness, opt => opt.MapFrom(x => x.ElectricLayersThickness))
                .ForMember(dst => dst.IsolationLayersThickness, opt => opt.MapFrom(x => x.IsolationLayersThickness))
                .ForMember(dst => dst.TotalThickness, opt => opt.MapFrom(x => x.TotalThickness))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());

            // Stack-wide settings come from Document.Stackup, and the rest comes from the selected
            // via span. With no span selected, each span field gets an empty default: null, false
            // or ViaSpanType.None, and IsViaSpanSelected is false so readers can tell these
            // defaults from real values. The available via types and start/stop layers are copied
            // into new ViaSpanItem and ConductiveLayerItem arrays, taking only Value or Id plus
            // DisplayName from each entry.
            this.CreateMap<ViaSpansMainViewModel, ViaSpanEntityAdapter>()
                .BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.LibraryCompliance, opt => opt.MapFrom(x => x.Document.Stackup.LibraryCompliance))
                .ForMember(dst => dst.IsRigidFlex, opt => opt.MapFrom(x => x.IsRigidFlex))
                .ForMember(dst => dst.IsPrinted, opt => opt.MapFrom(x => x.IsPrintedType))
                .ForMember(dst => dst.StackSymmetry, opt => opt.MapFrom(x => x.Document.Stackup.IsSymmetric))
                .ForMember(dst => dst.RoughnessModelType, opt => opt.MapFrom(x => x.Document.Stackup.RoughnessModelType))
                .ForMember(dst => dst.RoughnessFactorModelSR, opt => opt.MapFrom(x => x.Document.Stackup.RoughnessFactorModelSR))
                .ForMember(dst => dst.RoughnessFactorModelRF, opt => opt.MapFrom(x => x.Document.Stackup.RoughnessFactorModelRF))
                .ForMember(dst => dst.IsViaSpanSelected, opt => opt.MapFrom(x => x.SelectedViaSpan != null))
                .ForMember(dst => dst.SourceViaSpan, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.SourceViaSpan : null))
                .ForMember(dst => dst.Name, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.DisplayName : null))
                .ForMember(dst => dst.CanEdit, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.CanEdit : false))
                .ForMember(dst => dst.ViaType, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.Type : ViaSpanType.None))
                .ForMember(dst => dst.StartLayerId, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.StartLayerId : null))
                .ForMember(dst => dst.StopLayerId, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.StopLayerId : null))
                .ForMember(dst => dst.IsSymmetric, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.IsSymmetric : false))
                .ForMember(dst => dst.CanBeSymmetric, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.CanBeSymmetric : false))
                .ForMember(dst => dst.CanNotBeSymmetricReason, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.CanNotBeSymmetricReason : null))
                .ForMember(dst => dst.AvailableViaTypes, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.AvailableViaTypes.Select(i => new Integrations.ViaSpan.ViaSpanItem { Value = i.Value, DisplayName = i.DisplayName }).ToArray() : null))
                .ForMember(dst => dst.AvailableViaSpanStartStopLayers, opt => opt.MapFrom(x => x.SelectedViaSpan != null ? x.SelectedViaSpan.AvailableViaSpanStartStopLayers.Select(i => new ConductiveLayerItem { Id = i.Id, DisplayName = i.DisplayName }).ToArray() : null))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());
        }
    }
}
