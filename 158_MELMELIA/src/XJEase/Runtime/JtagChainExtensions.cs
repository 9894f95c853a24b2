/*
 * Refuses a frequency change while the TAP state is unknown on a chain with components; an empty
 * chain passes even when the state is unknown.
 */
using MELMELIA.Hwif;
using MELMELIA.Runtime;
using MELMELIA.ScanChain;

namespace MELMELIA.XJEase.Runtime
{
    internal static class JtagChainExtensions
    {
        public static void CheckFrequencyCanBeSet(this JtagChain chain)
        {
            if (chain.Hwif.TapState == JtagState.Unknown && chain.ComponentCount > 0)
            {
                throw new XJEaseRuntimeException("Cannot set frequency before the JTAG state is known.");
            }
        }
    }
}
