/*
 * Computes transmission-line impedance through a native calculator session whose integer handle is
 * created in the constructor and destroyed once by Dispose or the finalizer. CalculateForward and
 * CalculateReverse optionally simplify the configuration, validate it, and pass control to
 * Calculate, which dispatches on the structure type to the microstrip or stripline routine. Each
 * routine first sets a stackup on the shared session and then makes trace calls that pass only the
 * handle and the trace, so those calls work on the stackup last set. A reverse run solves the
 * geometry, writes it back into the TLConfig, and then recomputes the electric parameters from
 * that geometry. Native failures and unexpected exceptions reach callers as
 * ImpedanceCalculationException; IsConfigSupported tests a narrower set of shapes and returns
 * false instead of throwing.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Extensions;
using Melnotro.ImpedanceCalculator.Simbeor.Properties;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Melnotro.ImpedanceCalculator.Simbeor
{
    /// <summary>
    /// Represents an impedance calculator that uses SIMBEOR Z-Calculator for
    /// impedance calculations.
    /// </summary>
    public class SimbeorImpedanceCalculator : IDisposable, IImpedanceCalculator
    {
        ///////////////////////////////////////////////////////////////////////
        #region Constants

        /// <summary>
        /// Contains the default value for the Relative Resistivity property
        /// of TL dielectrics.
        /// </summary>
        private const double DefaultRelativeResistivity = 1;

        #endregion // Constants

        ///////////////////////////////////////////////////////////////////////
        #region Fields and primitive properties

        /// <summary>
        /// Contains the handle to the SIMBEOR Z-Calculator session.
        /// </summary>
        private int zcalcHandle;

        /// <summary>
        /// Gets a value indicating whether transmission line structure
        /// simplification is enabled or not.
        /// </summary>
        private bool EnableTLStructureSimplification { get; }

        #endregion // Fields and primitive properties

        ///////////////////////////////////////////////////////////////////////
        #region Constructors, destructor, IDisposable

        /// <summary>
        /// Initializes a new instance of the <see cref="SimbeorImpedanceCalculator"/> class.
        /// </summary>
        /// <param name="enableTLStructureSimplification">
        /// A flag indicating whether transmission line structure
        /// simplification is enabled or not.
        /// </param>
        public SimbeorImpedanceCalculator(bool enableTLStructureSimplification = true)
        {
            // Both calculate entry points and IsConfigSupported read this flag to decide whether
            // to simplify the structure first.
            EnableTLStructureSimplification = enableTLStructureSimplification;
            // One session per instance, and every native call below passes this handle. Dispose
            // treats a value of 0 as "no session".
            zcalcHandle = SimbeorZCalc.simbeor_createCalculator();
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before
        /// the object is reclaimed by garbage collection.
        /// </summary>
        ~SimbeorImpedanceCalculator()
        {
            // Dispose(bool) ignores its flag, so the finalizer path releases the native session
            // exactly as an explicit Dispose would.
            Dispose(false);
        }

        /// <summary>
        /// <see cref="IDisposable.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            // Releases the native session now instead of waiting for finalization.
            Dispose(true);
            // The session is already released at this point, so the finalizer has nothing left to
            // do and is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// A flag indicating whether to release managed resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Zeroing the handle after destroying it makes a second Dispose, or the finalizer
            // running after Dispose, a no-op.
            if (zcalcHandle != 0)
            {
                SimbeorZCalc.simbeor_destroyCalculator(zcalcHandle);
                zcalcHandle = 0;
            }
        }

        #endregion // Constructors, destructor, IDisposable

        ///////////////////////////////////////////////////////////////////////
        #region IImpedanceCalculator members

        /// <summary>
        /// <see cref="IImpedanceCalculator.CalculateForward"/>
        /// </summary>
        public void CalculateForward(TLConfig tlconfig, TLElectricParameters electricParameters)
        {
            // Simplification runs before validation, so the validator and Calculate see the
            // simplified structure.
            if (EnableTLStructureSimplification)
            {
                TLStructureSimplificator.Simplify(tlconfig);
            }
            // Passes true here and false in CalculateReverse, matching the direction flag handed
            // to Calculate.
            TLConfigValidator.ValidateTLConfiguration(tlconfig, electricParameters, true);
            Calculate(tlconfig, electricParameters, true);
        }

        /// <summary>
        /// <see cref="IImpedanceCalculator.CalculateReverse"/>
        /// </summary>
        public void CalculateReverse(TLConfig tlconfig, TLElectricParameters electricParameters)
        {
            if (EnableTLStructureSimplification)
            {
                TLStructureSimplificator.Simplify(tlconfig);
            }
            // Validation for the reverse direction; the requested impedance it carries is read
            // later from electricParameters as the solver target.
            TLConfigValidator.ValidateTLConfiguration(tlconfig, electricParameters, false);
            Calculate(tlconfig, electricParameters, false);
        }

        /// <summary>
        /// Calculates impedance characteristics according to the transmission line
        /// configuration and reports the results in the electric parameters object.
        /// </summary>
        private void Calculate(TLConfig tlconfig, TLElectricParameters electricParameters, bool forward)
        {
            try
            {
                // Only the first trace's etch factor is checked; a nonzero value rejects the whole
                // configuration before any dispatch.
                if (tlconfig.SignalTraces[0].SimbeorEtchFactor() != 0.0)
                {
                    throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
                }
                // A microstrip with a top reference is treated as inverted: the substrate lies
                // above the trace and the coating side is below.
                if (tlconfig.IsMicrostrip)
                {
                    if (tlconfig.TopRef != null)
                    {
                        // Embedded microstrip is chosen when non-surface dielectrics lie on the
                        // side away from the reference. That routine always throws, so these
                        // shapes end as unsupported.
                        if (tlconfig.NonSurfaceDielectricsBelow.Count() > 0)
                        {
                            CalculateEmbeddedMicrostrip(tlconfig, electricParameters, true, forward);
                        }
                        else
                        {
                            CalculateMicrostrip(tlconfig, electricParameters, true, forward);
                        }
                    }
                    else
                    {
                        // With no top reference, the reference is below, so any non-surface
                        // dielectric above the trace makes the shape embedded.
                        if (tlconfig.NonSurfaceDielectricsAbove.Count() > 0)
                        {
                            CalculateEmbeddedMicrostrip(tlconfig, electricParameters, false, forward);
                        }
                        else
                        {
                            CalculateMicrostrip(tlconfig, electricParameters, false, forward);
                        }
                    }
                }
                else if (tlconfig.IsStripline)
                {
                    // Stripline is always computed non-inverted: the dielectric below is the
                    // inside layer and the one above is the outside layer.
                    CalculateStripline(tlconfig, electricParameters, false, forward);
                }
                else
                {
                    throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
                }
            }
            catch (ImpedanceCalculationException) // Pass list of errors through
            {
                // Exceptions already in this type, including every native failure from
                // ThrowOnError, propagate unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is rewrapped using the message of its innermost exception,
                // so callers only ever need to catch ImpedanceCalculationException.
                throw new ImpedanceCalculationException(ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Calculates impedance characteristics for the microstrip.
        /// </summary>
        private void CalculateMicrostrip(TLConfig tlconfig, TLElectricParameters electricParameters, bool inverted, bool forward)
        {
            // The inverted flag swaps the sides. For example, with inverted true, DielectricsAbove
            // supplies the substrate and SurfaceDielectricsBelow supplies the coating.
            var dielectricsInside = inverted ? tlconfig.DielectricsAbove : tlconfig.DielectricsBelow;
            var surfaceLayers = inverted ? tlconfig.SurfaceDielectricsBelow : tlconfig.SurfaceDielectricsAbove;
            // The native stackup takes a single substrate layer, so zero or several layers on that
            // side are rejected.
            if (dielectricsInside.Count() != 1)
            {
                throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
            }
            // Lengths passed to the native calls are in meters; only the roughness SR below is
            // given in microns.
            var thick = tlconfig.TraceThickness.ConvertTo(LengthUnit.Meter).Value;
            var simbeorDielectricBelow = new simbeorLayer() {
                height = dielectricsInside.First().Thickness.ConvertTo(LengthUnit.Meter).Value,
                Er = dielectricsInside.First().DielectricConstant,
                tanD = dielectricsInside.First().DielectricLoss,
                frequency = dielectricsInside.First().Frequency,
            };
            // A bottom reference with Outer press orientation is rejected. This check is made
            // whichever side the substrate is on.
            if (tlconfig.BottomRef != null && tlconfig.BottomRef.PressOrientation == TLConductor.Orientation.Outer)
            {
                throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
            }
            // RoughnessModelType is cast directly to the native enum, so its numeric values must
            // line up with the native model values.
            var simbeorRoughness = new simbeorRoughness() {
                roughnessModel = (eSimbeorRoughnessModel)tlconfig.RoughnessModelType,
                RF = tlconfig.RoughnessFactorModelRf.Value,
                SR = tlconfig.RoughnessFactorModelSr.ConvertTo(LengthUnit.Micron).Value,
            };
            /*
             * Use microstrip embedded in coated (+LPI) layer here with fabrication properties (HALT,HAVG)
             * specification because actual LPI for SM and mask is actually present.
             */
            eSimbeorResult result = eSimbeorResult.eSimbeorResult_OK;
            // The coated stackup is used only when solder mask is enabled and at least one surface
            // layer exists. If UseSolderMask is false, surface layers are ignored and the plain
            // stackup is set.
            if (tlconfig.UseSolderMask && surfaceLayers.Count() > 0)
            {
                // The coating model takes a single layer, so two or more surface layers are
                // rejected.
                if (surfaceLayers.Count() > 1)
                {
                    throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
                }
                var dielectric = surfaceLayers.First();
                // CoatedHeight1 becomes the coating thickness between the strips and CoatedHeight2
                // the thickness on top of the strip. Dielectric properties come from the one
                // surface layer.
                var coating = new simbeorCoating() {
                    thicknessBetweenStrips = tlconfig.CoatedHeight1.ConvertTo(LengthUnit.Meter).Value,
                    thicknessOnStrip = tlconfig.CoatedHeight2.ConvertTo(LengthUnit.Meter).Value,
                    Er = dielectric.DielectricConstant,
                    tanD = dielectric.DielectricLoss,
                    frequency = dielectric.Frequency
                };
                // The trace is given to the stackup call, not to the later trace calls, as
                // thickness in meters; relative resistivity is fixed at 1.
                result = SimbeorZCalc.simbeor_setCoatedMicrostripStackup(zcalcHandle, thick, ref simbeorDielectricBelow, ref coating, ref simbeorRoughness, DefaultRelativeResistivity);
                ThrowOnError(result);
            }
            else
            {
                result = SimbeorZCalc.simbeor_setMicrostripStackup(zcalcHandle, thick, ref simbeorDielectricBelow, ref simbeorRoughness, DefaultRelativeResistivity);
                ThrowOnError(result);
            }
            if (tlconfig.IsDifferential)
            {
                // The pair's widths and etch factors are averaged into one symmetric pair. For
                // example, widths of 0.10 mm and 0.12 mm give 0.11 mm, which is passed as 0.00011
                // m.
                var trace = new simbeorDiffTLine() {
                    width = ((tlconfig.SignalTraces[0].SimbeorTraceWidth() + tlconfig.SignalTraces[1].SimbeorTraceWidth()) * 0.5).ConvertTo(LengthUnit.Meter).Value,
                    spacing = tlconfig.SimbeorDifferentialSpacing().ConvertTo(LengthUnit.Meter).Value,
                    etchFactor = (tlconfig.SignalTraces[0].SimbeorEtchFactor() + tlconfig.SignalTraces[1].SimbeorEtchFactor()) * 0.5,
                };
                if (forward)
                {
                    result = SimbeorZCalc.simbeor_CalcDiffTLine_Z(zcalcHandle, ref trace, out simbeorDiffTLineZResult zcalcResult);
                    ThrowOnError(result);
                    // The forward result fills Ze, Zo, TP, L and C from the native differential
                    // result.
                    CopyForwardResults(zcalcResult, electricParameters);
                }
                else
                {
                    // The requested differential impedance, in ohms, is the target the native
                    // solver fits the geometry to.
                    var requestedZdif = electricParameters.Zdif.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value;
                    // A spacing of exactly 0 selects solving for spacing with the width held. Any
                    // other spacing keeps the spacing and solves for width. The solver updates
                    // trace in place through ref.
                    if (trace.spacing == 0)
                    {
                        result = SimbeorZCalc.simbeor_CalcDiffTLine_Spacing(zcalcHandle, requestedZdif, ref trace);
                        ThrowOnError(result);
                    }
                    else
                    {
                        result = SimbeorZCalc.simbeor_CalcDiffTLine_Width(zcalcHandle, requestedZdif, ref trace);
                        ThrowOnError(result);
                    }
                    // Writes the solved width, spacing and etch factor back into tlconfig in
                    // millimeters.
                    CopyReverseResults(trace, tlconfig); // update geometry for reverse calculation
                    // Recomputes impedance from the solved geometry so TP, L, C, Ze and Zo
                    // describe the geometry actually stored, not just the requested target.
                    result = SimbeorZCalc.simbeor_CalcDiffTLine_Z(zcalcHandle, ref trace, out simbeorDiffTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters); // update electric params for reverse calculation
                }
            }
            else // single-ended
            {
                // The etch factor is set in both directions. Width is filled only for a forward
                // run; a reverse run leaves it at its default for the solver to replace.
                var trace = new simbeorSingleTLine() { etchFactor = tlconfig.SignalTraces[0].SimbeorEtchFactor() };
                if (forward)
                {
                    trace.width = tlconfig.SignalTraces[0].SimbeorTraceWidth().ConvertTo(LengthUnit.Meter).Value;
                    result = SimbeorZCalc.simbeor_CalcSingleTLine_Z(zcalcHandle, ref trace, out simbeorSingleTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters);
                }
                else
                {
                    // Single-ended target impedance in ohms; the solver writes the resulting width
                    // into trace through ref.
                    var requestedZ = electricParameters.Z.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value;
                    result = SimbeorZCalc.simbeor_CalcSingleTLine_Width(zcalcHandle, requestedZ, ref trace);
                    ThrowOnError(result);
                    // Stores the solved width, converted to millimeters, on the first trace
                    // together with the etch factor.
                    CopyReverseResults(trace, tlconfig); // update geometry for reverse calculation
                    // Forward recalculation on the solved trace, so Z, TP, L and C match the
                    // stored width.
                    result = SimbeorZCalc.simbeor_CalcSingleTLine_Z(zcalcHandle, ref trace, out simbeorSingleTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters); // update electric params for reverse calculation
                }
            }
        }

        /// <summary>
        /// Calculates impedance characteristics for the embedded microstrip.
        /// </summary>
        private void CalculateEmbeddedMicrostrip(TLConfig tlconfig, TLElectricParameters electricParameters, bool inverted, bool forward)
        {
            // Embedded microstrip is not computed; every call ends as an unsupported
            // configuration.
            throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
        }

        /// <summary>
        /// Calculates impedance characteristics for the stripline
        /// (both symmetric and asymmetric).
        /// </summary>
        private void CalculateStripline(TLConfig tlconfig, TLElectricParameters electricParameters, bool inverted, bool forward)
        {
            // Calculate always passes inverted false, so inside is the dielectric below and
            // outside is the dielectric above.
            var dielectricsInside  = inverted ? tlconfig.DielectricsAbove : tlconfig.DielectricsBelow;
            var dielectricsOutside = inverted ? tlconfig.DielectricsBelow : tlconfig.DielectricsAbove;
            // The stripline stackup takes exactly one layer on each side of the trace; any other
            // count is rejected.
            if (dielectricsInside.Count() != 1 || dielectricsOutside.Count() != 1)
            {
                throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
            }
            var thick = tlconfig.TraceThickness.ConvertTo(LengthUnit.Meter).Value;
            var insideLayer = dielectricsInside.First();
            var outsideLayer = dielectricsOutside.First();
            var simbeorDielectricBelow = new simbeorLayer() {
                height = insideLayer.Thickness.ConvertTo(LengthUnit.Meter).Value,
                Er = insideLayer.DielectricConstant,
                tanD = insideLayer.DielectricLoss,
                frequency = insideLayer.Frequency,
            };
            // The upper layer's height includes the trace thickness. For example, a 0.1 mm outside
            // layer with a 0.035 mm trace gives 0.135 mm, passed as 0.000135 m.
            var simbeorDielectricAbove = new simbeorLayer() {
                height = outsideLayer.Thickness.ConvertTo(LengthUnit.Meter).Value + thick,
                Er = outsideLayer.DielectricConstant,
                tanD = outsideLayer.DielectricLoss,
                frequency = outsideLayer.Frequency,
            };
            // A top reference pressed Outer is accepted only when the trace is also Outer. With no
            // top reference, the null-conditional compare is false and the check passes.
            if (tlconfig.TopRef?.PressOrientation == TLConductor.Orientation.Outer && tlconfig.TraceOrientation != TLConductor.Orientation.Outer)
            {
                throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
            }
            var simbeorRoughness = new simbeorRoughness() {
                roughnessModel = (eSimbeorRoughnessModel)tlconfig.RoughnessModelType,
                RF = tlconfig.RoughnessFactorModelRf.Value,
                SR = tlconfig.RoughnessFactorModelSr.ConvertTo(LengthUnit.Micron).Value,
            };
            // The stackup must be set on the session before the trace calls below, which take only
            // the handle and the trace.
            var result = SimbeorZCalc.simbeor_setStriplineStackup(zcalcHandle, thick, ref simbeorDielectricBelow, ref simbeorDielectricAbove, ref simbeorRoughness, DefaultRelativeResistivity);
            ThrowOnError(result);
            // The pair handling from here on mirrors CalculateMicrostrip: averaged width and etch
            // factor, a spacing of 0 selects the spacing solve, then a forward recompute after
            // writing back the geometry.
            if (tlconfig.IsDifferential)
            {
                var trace = new simbeorDiffTLine() {
                    width = ((tlconfig.SignalTraces[0].SimbeorTraceWidth() + tlconfig.SignalTraces[1].SimbeorTraceWidth()) * 0.5).ConvertTo(LengthUnit.Meter).Value,
                    spacing = tlconfig.SimbeorDifferentialSpacing().ConvertTo(LengthUnit.Meter).Value,
                    etchFactor = (tlconfig.SignalTraces[0].SimbeorEtchFactor() + tlconfig.SignalTraces[1].SimbeorEtchFactor()) * 0.5,
                };
                if (forward)
                {
                    result = SimbeorZCalc.simbeor_CalcDiffTLine_Z(zcalcHandle, ref trace, out simbeorDiffTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters);
                }
                else
                {
                    var requestedZdif = electricParameters.Zdif.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value;
                    if (trace.spacing == 0)
                    {
                        result = SimbeorZCalc.simbeor_CalcDiffTLine_Spacing(zcalcHandle, requestedZdif, ref trace);
                        ThrowOnError(result);
                    }
                    else
                    {
                        result = SimbeorZCalc.simbeor_CalcDiffTLine_Width(zcalcHandle, requestedZdif, ref trace);
                        ThrowOnError(result);
                    }
                    CopyReverseResults(trace, tlconfig); // update geometry for reverse calculation
                    result = SimbeorZCalc.simbeor_CalcDiffTLine_Z(zcalcHandle, ref trace, out simbeorDiffTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters); // update electric params for reverse calculation
                }
            }
            else // single-ended
            {
                var trace = new simbeorSingleTLine() { etchFactor = tlconfig.SignalTraces[0].SimbeorEtchFactor() };
                if (forward)
                {
                    // Trace width is converted to meters here only for the forward direction.
                    trace.width = tlconfig.SignalTraces[0].SimbeorTraceWidth().ConvertTo(LengthUnit.Meter).Value;
                    result = SimbeorZCalc.simbeor_CalcSingleTLine_Z(zcalcHandle, ref trace, out simbeorSingleTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters);
                }
                else
                {
                    var requestedZ = electricParameters.Z.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value;
                    result = SimbeorZCalc.simbeor_CalcSingleTLine_Width(zcalcHandle, requestedZ, ref trace);
                    ThrowOnError(result);
                    CopyReverseResults(trace, tlconfig); // update geometry for reverse calculation
                    result = SimbeorZCalc.simbeor_CalcSingleTLine_Z(zcalcHandle, ref trace, out simbeorSingleTLineZResult zcalcResult);
                    ThrowOnError(result);
                    CopyForwardResults(zcalcResult, electricParameters); // update electric params for reverse calculation
                }
            }
        }

        /// <summary>
        /// Copies forward calculation results from SIMBEOR Z-Calculator to
        /// the TLElectricParameters object.
        /// </summary>
        private void CopyForwardResults(simbeorSingleTLineZResult result, TLElectricParameters electricParameters)
        {
            // Single-ended results are stored with converted units: Tp from seconds to
            // nanoseconds, L from H/m to nH/m, and C from F/m to pF/m.
            electricParameters.Z = new ElectricResistanceValue(result.Zo, ElectricResistanceUnit.Ohm);
            electricParameters.TP = new PropagationDelayValue(result.Tp, PropagationDelayUnit.Second).ConvertTo(PropagationDelayUnit.Nanosecond);
            electricParameters.L = new ElectricInductancePerUnitLengthValue(result.L, ElectricInductancePerUnitLengthUnit.HenryPerMeter).ConvertTo(ElectricInductancePerUnitLengthUnit.NanoHenryPerMeter);
            electricParameters.C = new ElectricCapacitancePerUnitLengthValue(result.C, ElectricCapacitancePerUnitLengthUnit.FaradPerMeter).ConvertTo(ElectricCapacitancePerUnitLengthUnit.PicoFaradPerMeter);
            // Clears the differential impedances so values left over from an earlier differential
            // run on the same object do not remain.
            electricParameters.Zo = null;
            electricParameters.Ze = null;
        }

        /// <summary>
        /// Copies forward calculation results from SIMBEOR Z-Calculator to
        /// the TLElectricParameters object.
        /// </summary>
        private void CopyForwardResults(simbeorDiffTLineZResult result, TLElectricParameters electricParameters)
        {
            // Ze is twice the native common-mode value and Zo is half the native differential
            // value. For example, Zcommon 25 and Zdiff 100 give Ze 50 and Zo 50.
            electricParameters.Ze = new ElectricResistanceValue(2 * result.Zcommon, ElectricResistanceUnit.Ohm);
            electricParameters.Zo = new ElectricResistanceValue(0.5 * result.Zdiff, ElectricResistanceUnit.Ohm);
            electricParameters.TP = new PropagationDelayValue(result.Tp, PropagationDelayUnit.Second).ConvertTo(PropagationDelayUnit.Nanosecond);
            // Differential L and C use the same unit conversions as the single-ended overload. Z
            // and Zdif are not written by this overload.
            electricParameters.L = new ElectricInductancePerUnitLengthValue(result.Ldiff, ElectricInductancePerUnitLengthUnit.HenryPerMeter).ConvertTo(ElectricInductancePerUnitLengthUnit.NanoHenryPerMeter);
            electricParameters.C = new ElectricCapacitancePerUnitLengthValue(result.Cdiff, ElectricCapacitancePerUnitLengthUnit.FaradPerMeter).ConvertTo(ElectricCapacitancePerUnitLengthUnit.PicoFaradPerMeter);
        }

        /// <summary>
        /// Copies reverse calculation results from SIMBEOR Z-Calculator to
        /// the TLConfig object.
        /// </summary>
        private void CopyReverseResults(simbeorSingleTLine result, TLConfig tlconfig)
        {
            // Converts the solved native width from meters to millimeters before storing it with
            // the etch factor.
            tlconfig.SignalTraces[0].SetSingleTraceProperties(new LengthValue(result.width, LengthUnit.Meter).ConvertTo(LengthUnit.Millimeter), result.etchFactor);
        }

        /// <summary>
        /// Copies reverse calculation results from SIMBEOR Z-Calculator to
        /// the TLConfig object.
        /// </summary>
        private void CopyReverseResults(simbeorDiffTLine result, TLConfig tlconfig)
        {
            // Width and spacing are both converted from meters to millimeters; the etch factor is
            // passed through unchanged.
            tlconfig.SetDifferentialTraceProperties(
                new LengthValue(result.width, LengthUnit.Meter).ConvertTo(LengthUnit.Millimeter),
                new LengthValue(result.spacing, LengthUnit.Meter).ConvertTo(LengthUnit.Millimeter),
                result.etchFactor);
        }

        /// <summary>
        /// Obtains the last SIMBEOR Z-Calculator error message if any.
        /// </summary>
        private string GetLastErrorMessage()
        {
            // A first call with a null buffer and size 0 returns the message length in characters,
            // terminator included. A length of 0 or 1 means there is no text, and the method
            // returns null.
            var messageLength = SimbeorZCalc.simbeor_getErrorMessage(zcalcHandle, IntPtr.Zero, 0);
            if (messageLength > 1)
            { // Account for wchar_t NUL terminator
                // Each UTF-16 character takes 2 bytes. For example, a length of 6 gives a 12-byte
                // buffer.
                var bufferSizeInBytes = messageLength * 2 /* Number of Unicode (16 bit) chars */;
                var messageBuffer = Marshal.AllocHGlobal(bufferSizeInBytes);
                try
                {
                    SimbeorZCalc.simbeor_getErrorMessage(zcalcHandle, messageBuffer, bufferSizeInBytes);
                    // Reads the length minus the terminator; for a length of 6, that is 5
                    // characters.
                    return Marshal.PtrToStringUni(messageBuffer, messageLength - 1); // Account for wchar_t NUL terminator
                }
                finally
                {
                    // The unmanaged buffer is freed even if reading the string throws.
                    Marshal.FreeHGlobal(messageBuffer);
                }
            }
            return null;
        }

        /// <summary>
        /// Throws an exception if result is not successful.
        /// </summary>
        private void ThrowOnError(eSimbeorResult result)
        {
            // Every non-OK code maps to the same unsupported-configuration exception, whatever the
            // native failure was.
            if (result != eSimbeorResult.eSimbeorResult_OK)
            {
                // Since SIMBEOR is known to fail in some cases, we use our own error message in all cases.
                throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
            }
        }

        /// <summary>
        /// <see cref="IImpedanceCalculator.IsConfigSupported"/>
        /// </summary>
        public bool IsConfigSupported(TLConfig tlconfig)
        {
            try
            {
                // Etch factor is checked before simplification, on the first trace only, just as
                // Calculate does.
                if (tlconfig.SignalTraces[0].SimbeorEtchFactor() != 0.0)
                {
                    return false;
                }
                if (EnableTLStructureSimplification)
                {
                    // Simplification is applied to the caller's tlconfig before the shape tests,
                    // just as the calculate entry points do.
                    TLStructureSimplificator.Simplify(tlconfig);
                }
                if (tlconfig.IsMicrostrip)
                {   // Top Reference plane is missing
                    // Only the non-inverted coated shape counts as supported: a bottom reference
                    // only, exactly one surface layer above, no non-surface layer above, one
                    // below, and an Outer trace. Calculate also attempts other microstrip shapes.
                    return
                        tlconfig.TopRef == null &&
                        tlconfig.BottomRef != null &&
                        tlconfig.SurfaceDielectricsAbove.Count() == 1 &&
                        tlconfig.NonSurfaceDielectricsAbove.Count() == 0 &&
                        tlconfig.NonSurfaceDielectricsBelow.Count() == 1 &&
                        tlconfig.TraceOrientation == TLConductor.Orientation.Outer;
                }
                else if (tlconfig.IsStripline)
                {
                    // Stripline needs both references, an Outer trace, and exactly one dielectric
                    // on each side, matching the layer counts CalculateStripline requires.
                    return
                        tlconfig.TopRef != null &&
                        tlconfig.BottomRef != null &&
                        tlconfig.TraceOrientation == TLConductor.Orientation.Outer &&
                        tlconfig.DielectricsAbove.Count() == 1 &&
                        tlconfig.DielectricsBelow.Count() == 1;
                }
            }
            catch (Exception)
            {
            }
            // Reached for shapes that are neither microstrip nor stripline, and after any
            // exception in the checks, which is swallowed so this method reports false instead of
            // throwing.
            return false;
        }

        #endregion // IImpedanceCalculator members

        ///////////////////////////////////////////////////////////////////////
        #region Nested types

        /// <summary>
        /// Contains indent size.
        /// </summary>
        private struct Indent
        {
            /// <summary>
            /// A small value type counting indent levels; an int converts implicitly, and each
            /// operator returns a new Indent rather than changing the one it was given.
            /// </summary>
            public static implicit operator Indent(int i) { return new Indent(i); }
            public static Indent operator + (Indent indent, int i) { return new Indent(indent.IndentIndex + i); }
            public static Indent operator - (Indent indent, int i) { return new Indent(indent.IndentIndex - i); }
            public static Indent operator ++(Indent indent) { return new Indent(indent.IndentIndex + 1); }
            public static Indent operator --(Indent indent) { return new Indent(indent.IndentIndex - 1); }
            public Indent(int indentIndex = 0) { IndentIndex = indentIndex; }
            public int IndentIndex { get; set; }
            /// <summary>
            /// Pads four spaces per level; for example, level 2 gives 8 spaces. A negative level
            /// makes PadRight throw ArgumentOutOfRangeException.
            /// </summary>
            public override string ToString() { return string.Empty.PadRight(IndentIndex * 4); }
        }

        #endregion // Nested types
    }
}
