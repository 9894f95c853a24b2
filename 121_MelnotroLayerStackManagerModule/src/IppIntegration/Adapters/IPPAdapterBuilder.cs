/*
 * Builds the entity adapters for the stackup, impedance, via-span and drill-span views by copying
 * values from the selected layer stack and the matching main view model. Each Build overload
 * follows the same order: set Initializing, copy stack-level data, copy the stack-info counts and
 * thicknesses, copy the shared view model data, then copy the fields for that view's selection. A
 * null stack or null view model skips the sections that depend on it, and those adapter properties
 * keep their defaults. When nothing is selected in the view, Is...Selected flags are set to false
 * and fixed fallback values are used.
 */
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.LayerStackManager.Integrations.Impedance;
using Melnotro.LayerStackManager.Integrations.ViaSpan;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
    public static class IPPAdapterBuilder
    {
        #region Public Methods

        #region Build Methods

        /// <summary>
        /// For the stackup view, the only view-specific value is the selected layer id. Everything
        /// else comes from the shared fill helpers.
        /// </summary>
        public static StackupEntityAdapter Build(ILayerStack selectedStack, StackupMainViewModel viewModel)
        {
            StackupEntityAdapter adapter = new StackupEntityAdapter();

            // Initializing stays true while every fill runs. The finally block clears it even if a
            // fill throws, but the exception still propagates and no adapter is returned.
            adapter.Initializing = true;

            try
            {
                if (selectedStack != null)
                {
                    FillLayerStackData(adapter, selectedStack);
                }

                // The null-conditional also skips this step when the stack is null. A stack
                // without LayerStackInfo leaves the counts and thicknesses unset.
                if (selectedStack?.LayerStackInfo != null)
                {
                    FillLayerStackInfoData(adapter, selectedStack.LayerStackInfo);
                }

                if (viewModel != null)
                {
                    FillBaseViewModelData(adapter, viewModel);

                    adapter.LayerId = viewModel.SelectedLayerId;
                }
            }
            finally
            {
                adapter.Initializing = false;
            }

            return adapter;
        }

        /// <summary>
        /// Values come either from SelectedTransmissionLine or from SelectedImpedanceProfile.
        /// Either one may be null on its own, so each line guards only the source it reads.
        /// </summary>
        public static ImpedanceEntityAdapter Build(ILayerStack selectedStack, ImpedanceMainViewModel viewModel)
        {
            ImpedanceEntityAdapter adapter = new ImpedanceEntityAdapter();

            adapter.Initializing = true;

            try
            {
                if (selectedStack != null)
                {
                    FillLayerStackData(adapter, selectedStack);
                }

                if (selectedStack?.LayerStackInfo != null)
                {
                    FillLayerStackInfoData(adapter, selectedStack.LayerStackInfo);
                }

                if (viewModel != null)
                {
                    FillBaseViewModelData(adapter, viewModel);

                    // With no selected line this is an empty array, not null. The via and drill
                    // lists behave differently.
                    adapter.AvailableCalculationModes = viewModel.SelectedTransmissionLine != null
                        ? viewModel.SelectedTransmissionLine.AvailableCalculationModes.Select(i => new CalculationModeItem { Value = i.Value, DisplayName = i.DisplayName }).ToArray()
                        : new CalculationModeItem[] { };

                    adapter.IsTransmissionLineEnabled = viewModel.SelectedTransmissionLine?.IsEnabled ?? false;

                    // With no line selected, the fallbacks are Automatic for the calculation mode
                    // and false for every CanEdit and enabled flag.
                    adapter.CalcMode = viewModel.SelectedTransmissionLine?.CalcMode ?? TLCalculationMode.Automatic;

                    adapter.IsTransmissionLineSelected = viewModel.SelectedTransmissionLine != null;
                    adapter.IsImpedanceProfileSelected = viewModel.SelectedImpedanceProfile != null;
                    adapter.SourceImpedanceProfile = viewModel.SelectedImpedanceProfile?.SourceImpedanceProfile;
                    adapter.SourceTransmissionLine = viewModel.SelectedTransmissionLine?.SourceTransmissionLine;

                    // The cast gives both branches the same nullable type. With no selected line
                    // the value is a default-constructed ElectricResistanceValue rather than null.
                    adapter.TransmissionImpedance = viewModel.SelectedTransmissionLine != null
                        ? viewModel.SelectedTransmissionLine.Impedance
                        : (ElectricResistanceValue?)new ElectricResistanceValue();

                    adapter.TLConfig = viewModel.SelectedTransmissionLine?.TLConfig;
                    adapter.CanEditImpedance = viewModel.SelectedTransmissionLine?.CanEditImpedance ?? false;
                    adapter.EtchFactor = viewModel.SelectedTransmissionLine?.EtchFactor;
                    adapter.ImpedanceError = viewModel.SelectedTransmissionLine?.ImpedanceError;
                    adapter.TraceWidth = viewModel.SelectedTransmissionLine?.TraceWidth;
                    adapter.CanEditWidth = viewModel.SelectedTransmissionLine?.CanEditWidth ?? false;
                    adapter.CanEditTransmission = viewModel.SelectedTransmissionLine?.CanEdit ?? false;
                    adapter.TraceGap = viewModel.SelectedTransmissionLine?.TraceGap;
                    adapter.CanEditGap = viewModel.SelectedTransmissionLine?.CanEditGap ?? false;
                    adapter.PropagationDelay = viewModel.SelectedTransmissionLine?.PropagationDelay;
                    adapter.Inductance = viewModel.SelectedTransmissionLine?.Inductance;
                    adapter.Capacitance = viewModel.SelectedTransmissionLine?.Capacitance;

                    // Profile fallbacks: Name is null, Type is Differential, and Impedance and
                    // Tolerance are default-constructed values.
                    adapter.Name = viewModel.SelectedImpedanceProfile?.CustomName;
                    adapter.Type = viewModel.SelectedImpedanceProfile?.Type ?? ImpedanceProfileType.Differential;
                    adapter.Impedance = viewModel.SelectedImpedanceProfile?.Impedance ?? new ElectricResistanceValue();
                    adapter.Tolerance = viewModel.SelectedImpedanceProfile?.Tolerance ?? new RelativePercentValue();
                    // The coated heights and plane clearance are read from the transmission line,
                    // not the profile, so they are null whenever no line is selected, even if a
                    // profile is.
                    adapter.CoatedHeight1 = viewModel.SelectedTransmissionLine?.CoatedHeight1;
                    adapter.CoatedHeight2 = viewModel.SelectedTransmissionLine?.CoatedHeight2;
                    adapter.ClearanceToPlane = viewModel.SelectedTransmissionLine?.ClearanceToPlane;
                }
            }
            finally
            {
                adapter.Initializing = false;
            }

            return adapter;
        }

        /// <summary>
        /// Via-span adapter: every selection field comes from SelectedViaSpan and falls back when
        /// it is null.
        /// </summary>
        public static ViaSpanEntityAdapter Build(ILayerStack selectedStack, ViaSpansMainViewModel viewModel)
        {
            ViaSpanEntityAdapter adapter = new ViaSpanEntityAdapter();

            adapter.Initializing = true;

            try
            {
                if (selectedStack != null)
                {
                    FillLayerStackData(adapter, selectedStack);
                }

                if (selectedStack?.LayerStackInfo != null)
                {
                    FillLayerStackInfoData(adapter, selectedStack.LayerStackInfo);
                }

                if (viewModel != null)
                {
                    FillBaseViewModelData(adapter, viewModel);

                    adapter.IsViaSpanSelected = viewModel.SelectedViaSpan != null;
                    adapter.SourceViaSpan = viewModel.SelectedViaSpan?.SourceViaSpan;
                    adapter.Name = viewModel.SelectedViaSpan?.DisplayName;
                    adapter.CanEdit = viewModel.SelectedViaSpan?.CanEdit ?? false;
                    // With no via span selected, ViaType falls back to BuriedVia, and CanEdit and
                    // the symmetry flags fall back to false.
                    adapter.ViaType = viewModel.SelectedViaSpan?.Type ?? ViaSpanType.BuriedVia;
                    adapter.StartLayerId = viewModel.SelectedViaSpan?.StartLayerId;
                    adapter.StopLayerId = viewModel.SelectedViaSpan?.StopLayerId;
                    adapter.IsSymmetric = viewModel.SelectedViaSpan?.IsSymmetric ?? false;
                    adapter.CanBeSymmetric = viewModel.SelectedViaSpan?.CanBeSymmetric ?? false;
                    adapter.CanNotBeSymmetricReason = viewModel.SelectedViaSpan?.CanNotBeSymmetricReason;
                    // The null-conditional short-circuits the whole chain. Both lists are null,
                    // not empty, when no via span is selected. Each list is copied into new item
                    // objects holding only the value or id and the display name.
                    adapter.AvailableViaTypes = viewModel.SelectedViaSpan?.AvailableViaTypes.Select(i => new ViaSpanItem { Value = i.Value, DisplayName = i.DisplayName }).ToArray();
                    adapter.AvailableViaSpanStartStopLayers = viewModel.SelectedViaSpan?.AvailableViaSpanStartStopLayers.Select(i => new ConductiveLayerItem { Id = i.Id, DisplayName = i.DisplayName }).ToArray();
                }
            }
            finally
            {
                adapter.Initializing = false;
            }

            return adapter;
        }

        /// <summary>
        /// Same pattern as the via-span overload, but without a via type or CanEdit field.
        /// </summary>
        public static DrillSpanEntityAdapter Build(ILayerStack selectedStack, DrillSpansMainViewModel viewModel)
        {
            DrillSpanEntityAdapter adapter = new DrillSpanEntityAdapter();

            adapter.Initializing = true;

            try
            {
                if (selectedStack != null)
                {
                    FillLayerStackData(adapter, selectedStack);
                }

                if (selectedStack?.LayerStackInfo != null)
                {
                    FillLayerStackInfoData(adapter, selectedStack.LayerStackInfo);
                }

                if (viewModel != null)
                {
                    FillBaseViewModelData(adapter, viewModel);

                    adapter.IsDrillSpanSelected = viewModel.SelectedDrillSpan != null;
                    adapter.SourceDrillSpan = viewModel.SelectedDrillSpan?.SourceDrillSpan;
                    adapter.Name = viewModel.SelectedDrillSpan?.DisplayName;
                    adapter.StartLayerId = viewModel.SelectedDrillSpan?.StartLayerId;
                    adapter.StopLayerId = viewModel.SelectedDrillSpan?.StopLayerId;
                    adapter.IsSymmetric = viewModel.SelectedDrillSpan?.IsSymmetric ?? false;
                    adapter.CanBeSymmetric = viewModel.SelectedDrillSpan?.CanBeSymmetric ?? false;
                    adapter.CanNotBeSymmetricReason = viewModel.SelectedDrillSpan?.CanNotBeSymmetricReason;
                    // This list is null when no drill span is selected.
                    adapter.AvailableDrillSpanStartStopLayers = viewModel.SelectedDrillSpan?.AvailableDrillSpanStartStopLayers.Select(i => new ConductiveLayerItem { Id = i.Id, DisplayName = i.DisplayName }).ToArray();
                }
            }
            finally
            {
                adapter.Initializing = false;
            }

            return adapter;
        }

        #endregion Build Methods

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Callers run this only for a non-null stack. It copies the flex flag, the name, the
        /// symmetry flag and library compliance.
        /// </summary>
        private static void FillLayerStackData(BaseLayerStackEntityAdapter adapter, ILayerStack layerStack)
        {
            adapter.IsFlex = layerStack.IsFlex;
            adapter.StackName = layerStack.Name;
            adapter.StackSymmetry = layerStack.IsSymmetric;
            adapter.LibraryCompliance = layerStack.LibraryCompliance;
        }

        /// <summary>
        /// The group counts and thickness sums use ElectricLayersInfo and IsolationLayersInfo
        /// exactly as given. TotalThickness instead sums Layers after dropping hidden ones. For
        /// example, visible layers of 35 and 35 plus a hidden layer of 100 give a total of 70.
        /// </summary>
        private static void FillLayerStackInfoData(BaseLayerStackEntityAdapter adapter, ILayerStackInfo info)
        {
            adapter.ElectricLayersCount = info.ElectricLayersInfo.Count;
            adapter.IsolationLayersCount = info.IsolationLayersInfo.Count;
            adapter.ElectricLayersThickness = info.ElectricLayersInfo.Sum(l => l.Thickness);
            adapter.IsolationLayersThickness = info.IsolationLayersInfo.Sum(l => l.Thickness);
            adapter.TotalThickness = info.Layers.Where(l => !l.IsHidden()).Sum(l => l.Thickness);
        }

        /// <summary>
        /// Roughness settings are read through viewModel.Document.Stackup with no null guard, so
        /// Document and Stackup must already be set. The rigid-flex and printed flags come from the
        /// view model itself.
        /// </summary>
        private static void FillBaseViewModelData(BaseLayerStackEntityAdapter adapter, DocumentViewChildViewModelBase viewModel)
        {
            adapter.RoughnessModelType = viewModel.Document.Stackup.RoughnessModelType;
            adapter.RoughnessFactorModelSR = viewModel.Document.Stackup.RoughnessFactorModelSR;
            adapter.RoughnessFactorModelRF = viewModel.Document.Stackup.RoughnessFactorModelRF;
            adapter.IsRigidFlex = viewModel.IsRigidFlex;
            adapter.IsPrinted = viewModel.IsPrintedType;
        }

        #endregion Private Methods
    }
}
