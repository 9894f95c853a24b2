/*
 * Registers AutoMapper maps that fill an ImpedanceEntityAdapter from three sources: a layer stack,
 * its layer-info summary and the impedance main view model. Each map sets the adapter's
 * Initializing flag to true before it copies any members and back to false afterwards, so the flag
 * brackets every mapping pass. Each map also ignores every destination member it does not list.
 * Because of that, mapping one source onto an existing adapter leaves the members owned by the
 * other two maps unchanged, so the three maps can fill one adapter in separate steps.
 */
using Melnotro.Data.Dimensional;
using System.Linq;
using Melnotro.ImpedanceCalculator;
using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;
using Melnotro.LayerStackManager.UI.ViewModels;


namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    public partial class ViewModelToIPPAdapterProfile : AutoMapper.Profile
    {
        /// <summary>
        /// Only registers the maps. No map depends on another, so the order of the three CreateMap
        /// calls does not change any result.
        /// </summary>
        private void RegisterImpedanceMapping()
        {

            // Copies only the flex flag and the stack name, with Name landing in StackName. All
            // other adapter members are ignored, so mapping a stack onto a filled adapter keeps
            // its thickness and selection data.
            this.CreateMap<ILayerStack, ImpedanceEntityAdapter>().BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.IsFlex, o => o.MapFrom(x => x.IsFlex))
                .ForMember(dst => dst.StackName, o => o.MapFrom(x => x.Name))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());

            // Derives counts and summed thicknesses from the two layer-info collections.
            // TotalThickness sums both collections again instead of reading the two members above.
            // For example, electric layers of 35 and 35 with one isolation layer of 100 give
            // ElectricLayersThickness 70, IsolationLayersThickness 100 and TotalThickness 170.
            this.CreateMap<ILayerStackInfo, ImpedanceEntityAdapter>().BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.ElectricLayersCount, o => o.MapFrom(x => x.ElectricLayersInfo.Count))
                .ForMember(dst => dst.IsolationLayersCount, o => o.MapFrom(x => x.IsolationLayersInfo.Count))
                .ForMember(dst => dst.ElectricLayersThickness, o => o.MapFrom(x => x.ElectricLayersInfo.Sum(i => i.Thickness)))
                .ForMember(dst => dst.IsolationLayersThickness, o => o.MapFrom(x => x.IsolationLayersInfo.Sum(i => i.Thickness)))
                .ForMember(dst => dst.TotalThickness, o => o.MapFrom(x => x.ElectricLayersInfo.Sum(i => i.Thickness) + x.IsolationLayersInfo.Sum(i => i.Thickness)))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());

            // Stack-wide settings such as symmetry and roughness are read from Document.Stackup
            // without a null check. Every field tied to the selected transmission line or
            // impedance profile is guarded by its own null test, and the two selections are
            // checked separately, so either one can be absent. When the transmission line is
            // missing, flags such as CanEditWidth become false and the measured quantities become
            // null through nullable casts. When the impedance profile is missing, Name and
            // SourceImpedanceProfile become null, but Type, Impedance and Tolerance take their
            // type's default value rather than null. IsTransmissionLineSelected and
            // IsImpedanceProfileSelected record which selections were present.
            // AvailableCalculationModes is filled by the MapCalculationModes member option instead
            // of a direct MapFrom.
            this.CreateMap<ImpedanceMainViewModel, ImpedanceEntityAdapter>().BeforeMap((model, adapter) => adapter.Initializing = true)
                .ForMember(dst => dst.StackSymmetry, o => o.MapFrom(x => x.Document.Stackup.IsSymmetric))
                .ForMember(dst => dst.RoughnessModelType, o => o.MapFrom(x => x.Document.Stackup.RoughnessModelType))
                .ForMember(dst => dst.RoughnessFactorModelSR, o => o.MapFrom(x => x.Document.Stackup.RoughnessFactorModelSR))
                .ForMember(dst => dst.RoughnessFactorModelRF, o => o.MapFrom(x => x.Document.Stackup.RoughnessFactorModelRF))
                .ForMember(dst => dst.LibraryCompliance, o => o.MapFrom(x => x.Document.Stackup.LibraryCompliance))
                .ForMember(dst => dst.IsRigidFlex, o => o.MapFrom(x => x.IsRigidFlex))
                .ForMember(dst => dst.IsPrinted, o => o.MapFrom(x => x.IsPrintedType))
                .ForMember(dst => dst.AvailableCalculationModes, MapCalculationModes)
                .ForMember(dst => dst.IsTransmissionLineEnabled, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.IsEnabled : false))
                .ForMember(dst => dst.CalcMode, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CalcMode : default(TLCalculationMode)))
                .ForMember(dst => dst.IsTransmissionLineSelected, o => o.MapFrom(x => x.SelectedTransmissionLine != null))
                .ForMember(dst => dst.IsImpedanceProfileSelected, o => o.MapFrom(x => x.SelectedImpedanceProfile != null))
                .ForMember(dst => dst.SourceImpedanceProfile, o => o.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.SourceImpedanceProfile : null))
                .ForMember(dst => dst.SourceTransmissionLine, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.SourceTransmissionLine : null))
                .ForMember(dst => dst.TransmissionImpedance, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.Impedance : (ElectricResistanceValue?)null))
                .ForMember(dst => dst.TLConfig, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.TLConfig : null))
                .ForMember(dst => dst.CanEditImpedance, o => o.MapFrom(x=>x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CanEditImpedance: false))
                .ForMember(dst => dst.EtchFactor, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.EtchFactor : (DimensionlessValue?)null))
                .ForMember(dst => dst.ImpedanceError, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.ImpedanceError : (RelativePercentValue?)null))
                .ForMember(dst => dst.TraceWidth, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.TraceWidth : (LengthValue?)null))
                .ForMember(dst => dst.CanEditWidth, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CanEditWidth : false))
                .ForMember(dst => dst.CanEditTransmission, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CanEdit : false))
                .ForMember(dst => dst.TraceGap, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.TraceGap : (LengthValue?)null))
                .ForMember(dst => dst.CanEditGap, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CanEditGap : false))
                .ForMember(dst => dst.PropagationDelay, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.PropagationDelay : (PropagationDelayValue?)null))
                .ForMember(dst => dst.Inductance, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.Inductance : (ElectricInductancePerUnitLengthValue?)null))
                .ForMember(dst => dst.Capacitance, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.Capacitance : (ElectricCapacitancePerUnitLengthValue?)null))
                .ForMember(dst => dst.Name, o => o.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.CustomName : null))
                .ForMember(dst => dst.Type, o => o.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.Type : default(ImpedanceProfileType)))
                .ForMember(dst => dst.Impedance, o => o.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.Impedance : default(ElectricResistanceValue)))
                .ForMember(dst => dst.Tolerance, o => o.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.Tolerance : default(RelativePercentValue)))
                .ForMember(dst => dst.CoatedHeight1, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CoatedHeight1 : (LengthValue?)null))
                .ForMember(dst => dst.CoatedHeight2, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CoatedHeight2 : (LengthValue?)null))
                .ForMember(dst => dst.ClearanceToPlane, o => o.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.ClearanceToPlane : (LengthValue?)null))
                .AfterMap((model, adapter) => adapter.Initializing = false)
                .ForAllOtherMembers(opt => opt.Ignore());

        }
    }
}
