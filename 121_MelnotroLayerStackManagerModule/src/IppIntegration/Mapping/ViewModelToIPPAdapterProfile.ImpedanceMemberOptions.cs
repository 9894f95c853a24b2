/*
 * Holds the per-member AutoMapper options that fill an ImpedanceEntityAdapter from an
 * ImpedanceMainViewModel. Each method matches the option-callback shape of AutoMapper's ForMember
 * and sets a MapFrom expression. Most members read from the view model's SelectedTransmissionLine,
 * and the two profile members read from SelectedImpedanceProfile. Every expression checks its
 * selection for null first, so mapping a view model with nothing selected yields empty, null or
 * default values instead of throwing.
 */
namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    using System.Linq;

    using AutoMapper;
    using Common;

    using Data.Dimensional;
    using Infrastructure.UI;
    using LayerStackManager.UI.ViewModels;
    using LayerStackManager.Integrations.Impedance;
    using LayerStackManager.Module.IppIntegration.ViewModels;
    using LayerStackManager.UI.ViewModels.Stackup;
    using LayerStackManager.UI.ViewModels.Stackup.Columns;
    using LayerStackManager.Module.IppIntegration.Adapters;

    using Infrastructure.Notifications;
    using Infrastructure.Mapping.AutoMapper;

    using ImpedanceEntityAdapter = LayerStackManager.Module.IppIntegration.Adapters.ImpedanceEntityAdapter;

    public partial class ViewModelToIPPAdapterProfile : Profile
    {
        #region Public Constructors and Destructors

        #endregion

        #region Methods

        /// <summary>
        /// Copies the selected line's available calculation modes into new CalculationModeItem
        /// objects, keeping Value and DisplayName; the adapter gets its own array rather than the
        /// view model's collection.
        /// </summary>
        internal static void MapCalculationModes(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, CalculationModeItem[]> opt)
        {
            // With no line selected the result is an empty array, not null, so readers of the
            // adapter can enumerate it without a null check; for example, a line offering two
            // modes yields a two-item array in the same order.
            opt.MapFrom(x => x.SelectedTransmissionLine != null
                ? x.SelectedTransmissionLine.AvailableCalculationModes
                    .Select(i => new CalculationModeItem { Value = i.Value, DisplayName = i.DisplayName })
                    .ToArray()
                : new CalculationModeItem[0]);
        }

        /// <summary>
        /// The target type is nullable.
        /// </summary>
        internal static void MapImpedance(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, ElectricResistanceValue?> opt)
        {
            // Without a selected line this falls back to default(ElectricResistanceValue), not the
            // literal null that the other transmission-line members below use.
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.Impedance : default(ElectricResistanceValue));
        }

        /// <summary>
        /// The remaining transmission-line members share one pattern: copy the selected line's
        /// property as is, or null when no line is selected.
        /// </summary>
        internal static void MapEtchFactor(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, DimensionlessValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.EtchFactor : null);
        }

        internal static void MapImpedanceError(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, RelativePercentValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.ImpedanceError : null);
        }

        internal static void MapTraceWidth(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, LengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.TraceWidth : null);
        }

        internal static void MapTraceGap(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, LengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.TraceGap : null);
        }

        internal static void MapPropagationDelay(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, PropagationDelayValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.PropagationDelay : null);
        }

        internal static void MapInductance(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, ElectricInductancePerUnitLengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.Inductance : null);
        }

        internal static void MapCapacitance(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, ElectricCapacitancePerUnitLengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.Capacitance : null);
        }

        /// <summary>
        /// Profile values come from SelectedImpedanceProfile, which is checked on its own, so a
        /// selected line with no selected profile still maps the line values.
        /// </summary>
        internal static void MapProfileImpedance(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, ElectricResistanceValue> opt)
        {
            // The destination here is non-nullable, so an absent profile maps to
            // default(ElectricResistanceValue) instead of null.
            opt.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.Impedance : default(ElectricResistanceValue));
        }

        /// <summary>
        /// Same fallback as the profile impedance: no selected profile gives
        /// default(RelativePercentValue).
        /// </summary>
        internal static void MapProfileTolerance(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, RelativePercentValue> opt)
        {
            opt.MapFrom(x => x.SelectedImpedanceProfile != null ? x.SelectedImpedanceProfile.Tolerance : default(RelativePercentValue));
        }

        /// <summary>
        /// The first coated height is read separately from CoatedHeight2, and each comes from the
        /// property with the matching suffix on the selected line.
        /// </summary>
        internal static void MapCoatedHeight1(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, LengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CoatedHeight1 : null);
        }

        internal static void MapCoatedHeight2(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, LengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.CoatedHeight2 : null);
        }

        /// <summary>
        /// Clearance to plane follows the nullable pattern and is null whenever no transmission
        /// line is selected.
        /// </summary>
        internal static void MapClearanceToPlane(IMemberConfigurationExpression<ImpedanceMainViewModel, ImpedanceEntityAdapter, LengthValue?> opt)
        {
            opt.MapFrom(x => x.SelectedTransmissionLine != null ? x.SelectedTransmissionLine.ClearanceToPlane : null);
        }

        #endregion
    }
}
