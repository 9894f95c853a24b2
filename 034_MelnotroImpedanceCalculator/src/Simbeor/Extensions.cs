/*
 * Converts trace geometry between this program's TLSignalTrace and TLConfig values and Simbeor's
 * conventions. Trace width becomes the mean of base and etched widths, and the etch factor becomes
 * its negated reciprocal. Clearances gain half of each trace's thickness divided by its etch
 * factor. The setters reverse these conversions. The differential members read SignalTraces[0] and
 * SignalTraces[1] and cast each Conductor to TLLayer.
 */
using Melnotro.Data.Dimensional;

namespace Melnotro.ImpedanceCalculator.Simbeor
{
    /// <summary>
    ///     Conversions between trace parameters and the Simbeor conventions.
    /// </summary>
    internal static class Extensions
    {
        public static LengthValue SimbeorTraceWidth(this TLSignalTrace trace)
        {
            // For example, a base width of 5 and an etched width of 4 give 4.5.
            return (trace.BaseWidth + trace.EtchedWidth)*0.5;
        }

        public static double SimbeorEtchFactor(this TLSignalTrace trace)
        {
            // An EtchFactor of 2 gives -0.5, and SetSingleTraceProperties inverts it back to 2.
            return -1.0/trace.EtchFactor;
        }

        public static LengthValue SimbeorDifferentialSpacing(this TLConfig config)
        {
            // A zero clearance is returned as is, with no etch correction.
            if (config.TraceToTraceClearance.Value == 0.0)
            {
                return config.TraceToTraceClearance;
            }

            // With clearance 6, thickness 1.4 and EtchFactor 2 on both traces: 6 + 0.35 + 0.35 =
            // 6.7.
            LengthValue result = config.TraceToTraceClearance +
                                 ((TLLayer)config.SignalTraces[0].Conductor).Thickness/config.SignalTraces[0].EtchFactor*0.5 +
                                 ((TLLayer)config.SignalTraces[1].Conductor).Thickness/config.SignalTraces[1].EtchFactor*0.5;
            // A negative EtchFactor can make the sum negative, so the result is clamped to zero.
            if (result.Value < 0.0)
            {
                result = LengthValue.Zero;
            }

            return result;
        }

        public static LengthValue SimbeorClearanceToPlaneMiddle(this TLConfig config)
        {
            if (config.ClearanceToPlane.Value == 0.0)
            {
                return config.ClearanceToPlane;
            }

            LengthValue result = config.ClearanceToPlane + ((TLLayer)config.SignalTraces[0].Conductor).Thickness/
                                 config.SignalTraces[0].EtchFactor*0.5;
            // For a pair, the correction is the average of the two traces' half offsets, not the
            // first trace's alone.
            if (config.IsDifferential)
            {
                result = config.ClearanceToPlane +
                         (((TLLayer)config.SignalTraces[0].Conductor).Thickness/config.SignalTraces[0].EtchFactor*0.5 +
                          ((TLLayer)config.SignalTraces[1].Conductor).Thickness/config.SignalTraces[1].EtchFactor*0.5)*0.5;
            }

            if (result.Value < 0.0)
            {
                result = LengthValue.Zero;
            }

            return result;
        }

        public static void SetSingleTraceProperties(this TLSignalTrace trace, LengthValue simbeorTraceWidth, double simbeorEtchFactor)
        {
            trace.EtchFactor = -1.0 / simbeorEtchFactor;
            // This equals thickness / EtchFactor. With thickness 1.4 and a Simbeor factor of -0.5,
            // it gives 0.7.
            var lossInMils = -((TLLayer)trace.Conductor).Thickness*simbeorEtchFactor;
            trace.BaseWidth = simbeorTraceWidth + lossInMils;
        }

        public static void SetDifferentialTraceProperties(this TLConfig config, LengthValue simbeorTraceWidth, LengthValue simbeorDifferentialSpacing, double simbeorEtchFactor)
        {
            var positiveTrace = config.SignalTraces[0];
            var negativeTrace = config.SignalTraces[1];
            SetSingleTraceProperties(positiveTrace, simbeorTraceWidth, simbeorEtchFactor);
            SetSingleTraceProperties(negativeTrace, simbeorTraceWidth, simbeorEtchFactor);
            // Half of each trace's offset is taken away from half the spacing to get that trace's
            // inner-side clearance.
            var positiveLossInMils = -((TLLayer)positiveTrace.Conductor).Thickness * simbeorEtchFactor * 0.5;
            var negativeLossInMils = -((TLLayer)negativeTrace.Conductor).Thickness * simbeorEtchFactor * 0.5;
            var halfSpacing = simbeorDifferentialSpacing * 0.5;
            positiveTrace.ClearanceRight = halfSpacing - positiveLossInMils;
            negativeTrace.ClearanceLeft = halfSpacing - negativeLossInMils;
        }
    }
}
