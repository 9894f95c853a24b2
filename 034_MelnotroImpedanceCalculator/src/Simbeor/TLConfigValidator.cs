/*
 * Rejects transmission-line configurations the Simbeor calculators cannot handle by throwing
 * ImpedanceCalculationException: there must be one or two signal traces, and broadside-coupled
 * pairs are refused. The forward flag selects the remaining checks. When it is set, the geometry
 * must be positive. When it is clear, a positive target impedance must be present: Z for a single
 * line, Zdif for a differential pair.
 */
using Melnotro.Data.Dimensional;

namespace Melnotro.ImpedanceCalculator.Simbeor
{
    static class TLConfigValidator
    {
        //=================================================================================
        /// <summary>
        /// validates passed tline configuration and parameters
        /// throws ImpedanceCalculationException if configuration is not supported by the method
        /// or if configuration is nonsence/invalid
        /// </summary>
        /// <param name="tlconfig">the tlconfig to be validated</param>
        public static void ValidateTLConfiguration(TLConfig tlconfig, TLElectricParameters electricParameters, bool forward)
        {
            // A null array, zero traces or three or more traces all fail with the
            // unsupported-configuration message.
            if (tlconfig.SignalTraces == null || tlconfig.SignalTraces.Length < 1 || tlconfig.SignalTraces.Length > 2)
            {
                throw new ImpedanceCalculationException(Properties.Resources.Exception_UnsupportedTLConfig);
            }

            if (tlconfig.IsBroadsideCoupledDifferential)
            {
                throw new ImpedanceCalculationException(Properties.Resources.Exception_UnsupportedTLConfig);
            }

            if (forward)
            {
                if (tlconfig.BaseTraceWidth <= LengthValue.Zero)
                {
                    throw new ImpedanceCalculationException(Properties.Resources.Exception_InvalidTLConfig);
                }

                if (tlconfig.IsDifferential)
                {
                    if (tlconfig.TraceToTraceClearance <= LengthValue.Zero)
                    {
                        throw new ImpedanceCalculationException(Properties.Resources.Exception_InvalidTLConfig);
                    }
                }
            }
            else
            {
                // A single line checks only Z and a differential pair checks only Zdif, so the
                // other value may be absent; for example, a pair with Zdif unset or 0 throws.
                if (!tlconfig.IsDifferential && (!electricParameters.Z.HasValue || electricParameters.Z <= ElectricResistanceValue.Zero)
                    || tlconfig.IsDifferential && (!electricParameters.Zdif.HasValue || electricParameters.Zdif <= ElectricResistanceValue.Zero))
                {
                    throw new ImpedanceCalculationException(Properties.Resources.Exception_InvalidTLConfig);
                }
                // A pair fails only when both width and clearance are non-positive, so one of them
                // may be zero; for example, width 0 with clearance 0.1 passes.
                if (tlconfig.IsDifferential && tlconfig.BaseTraceWidth <= LengthValue.Zero && tlconfig.TraceToTraceClearance <= LengthValue.Zero)
                {
                    throw new ImpedanceCalculationException(Properties.Resources.Exception_InvalidTLConfig);
                }
            }
        }
    }
}
