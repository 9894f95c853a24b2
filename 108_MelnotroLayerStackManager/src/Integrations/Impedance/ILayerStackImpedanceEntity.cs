/*
 * One impedance profile and its transmission line exposed for editing. It covers name, type,
 * target impedance and tolerance, trace geometry, surface-finish, solder-mask and inversion
 * options, the calculation mode, computed electric results, and validation. Several settable
 * values have a matching read-only Can flag. RunImpedanceCalculator takes and returns nothing, so
 * its outcome is read back from the result properties and from the IsCalculatorRunning,
 * IsCalculatorTimeout and IsResultOutdated flags.
 */
namespace Melnotro.LayerStackManager.Integrations.Impedance
{
    using System;
    using Melnotro.Data.Dimensional;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.Infrastructure.Validation;

    public interface ILayerStackImpedanceEntity : ILayerStackEntity
    {
        Boolean IsTransmissionLineEnabled { get; }
        Boolean IsTransmissionLineSelected { get; }
        String Name { get; set; }
        /// <summary>
        /// ImpedanceProfileType has four distinct values; names such as Diff, Coplanar or
        /// CoplanarDiff are aliases of them.
        /// </summary>
        ImpedanceProfileType Type { get; set; }
        ElectricResistanceValue Impedance { get; set; }
        RelativePercentValue Tolerance { get; set; }
        Boolean IsImpedanceProfileSelected { get; }
        Boolean CanEditImpedance { get; }
        RelativePercentValue? ImpedanceError  { get; set; }
        LengthValue? TraceWidth { get; set; }
        /// <summary>
        /// TraceThickness is read-only, unlike TraceWidth and TraceGap, which can be set.
        /// </summary>
        LengthValue? TraceThickness { get; }
        LengthValue? CoatedHeight1 { get; set; }
        LengthValue? CoatedHeight2 { get; set; }
        LengthValue? ClearanceToPlane { get; set; }
        Boolean CanEditWidth { get; }
        DimensionlessValue? EtchFactor { get; set; }
        LengthValue? TraceGap { get; set; }
        Boolean CanEditGap { get; }
        TLConfig TLConfig { get; }
        Boolean CanUseSurfaceFinish { get; }
        Boolean UseSurfaceFinish { get; set; }
        Boolean CanUseSolderMask { get; }
        Boolean UseSolderMask { get; set; }
        Boolean CanEditTraceInverted { get; }
        Boolean TraceInverted  { get; set; }
        /// <summary>
        /// AvailableCalculationModes lists the items offered for this setting.
        /// </summary>
        TLCalculationMode CalcMode { get; set; }
        ElectricResistanceValue? TransmissionImpedance { get; set; }
        PropagationDelayValue? PropagationDelay { get; set; }
        CalculationModeItem[] AvailableCalculationModes { get; }
        ElectricInductancePerUnitLengthValue? Inductance { get; set; }
        ElectricCapacitancePerUnitLengthValue? Capacitance { get; set; }
        IValidationResult ImpedanceProfileValidationResults { get; }
        IValidationResult TraceImpedanceValidationResults { get; }
        Boolean IsCalculatorTimeout { get; }
        Boolean IsCalculatorRunning { get; }
        void RunImpedanceCalculator();
        Boolean IsResultOutdated { get; }
        bool IsDataChanging { get; set; }
    }
}
