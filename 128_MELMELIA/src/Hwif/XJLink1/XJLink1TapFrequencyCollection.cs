using System;
using ProtoBuf;
using MELMELIA.Hwif;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLink1
{
    /// <summary>
    /// The set of requested TCK frequencies and the available clocks dividers for the XJLink1
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [Serializable]
    class XJLink1TapFrequencyCollection : TapFrequencyCollection
    {
        [ProtoMember(1)]
        private PllParameters m_pllParameters;
        public PllParameters PllParams { get { return m_pllParameters; } }

        /// <summary>
        /// Reports the TCK frequency the PLL settings give, which can differ from the requested
        /// frequency.
        /// </summary>
        public override Common.Frequency SystemFrequency { get { return m_pllParameters.TckFrequency; } }

        public XJLink1TapFrequencyCollection()
            : base()
        {
            // This adapter has a single primary TAP driver, so all frequency state is keyed on
            // Primary alone.
            CreateTaps(new[] { TdiTckDriver.Primary });
            // A divider of one gives the primary TAP the full PLL output, so the PLL alone sets
            // its TCK.
            m_clockDividers[TdiTckDriver.Primary] = 1;
        }

        /// <summary>
        /// Recalculate the PLL settings based on what TCK frequency is currently requested
        /// </summary>
        protected override void RecalculatePllParameters()
        {
            // Always recomputed from the current request, so the PLL settings never lag behind it.
            PllParameters newPllParams = PllParameters.CalcBestPllParameters(m_requestedFrequencies[TdiTckDriver.Primary]);
            m_pllParameters = newPllParams;
        }
    }
}
