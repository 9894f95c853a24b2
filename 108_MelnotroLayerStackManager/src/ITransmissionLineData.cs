/*
 * One transmission line's stored settings and results: enable and kind flags, the calculation mode
 * and error text, reference layers, trace geometry, electric parameters, impedance error, coating,
 * and clearance to plane.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.Data.Dimensional;
    using Melnotro.ImpedanceCalculator;

    public interface ITransmissionLineData
    {
        TransmissionLineId      Id { get; }
        Boolean                 IsEnabled { get; }
        Boolean                 IsDifferential { get; }
        Boolean                 HasPlating { get; }
        Boolean                 UseSolderMask { get; }

        /// <summary>
        /// TLCalculationMode has six distinct values: Manual, TraceWidth, TraceClearance,
        /// Impedance, FromImpedanceAndTraceWidth and Propagation. Every other name is an alias of
        /// one of these.
        /// </summary>
        TLCalculationMode       CalcMode { get; }
        string                  CalculationError { get; }

        /// <summary>
        /// Both references are nullable Guids, so a line may lack a top reference, a bottom
        /// reference, or both.
        /// </summary>
        Guid?                   TopRefLayerId { get; }
        Guid?                   BottomRefLayerId { get; }
        LengthValue?            TraceWidth { get; }
        DimensionlessValue?     EtchFactor { get; }
        LengthValue?            TraceGap { get; }

        TLElectricParameters    ElectricParameters { get; }
        RelativePercentValue?   ImpedanceError { get; }

        string                  TLTypeName { get; }

        Boolean                 IsCoated { get; }
        Guid?                   CoatedLayerId { get; }
        LengthValue?            CoatedHeight1 { get; }
        LengthValue?            CoatedHeight2 { get; }

        LengthValue?            ClearanceToPlane { get; }
        Boolean                 IsCoplanar { get; }
    }
}
