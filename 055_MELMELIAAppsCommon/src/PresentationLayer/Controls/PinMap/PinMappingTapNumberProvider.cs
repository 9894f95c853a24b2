/*
 * Reports which of four TAP numbers the current pin mapping defines, reading the mapping through a
 * delegate and falling back to a Safe mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    public class PinMappingTapNumberProvider : ITapNumberProvider
    {
        private readonly Func<bool> m_isXJLink2;
        private readonly Func<PinMapping> m_getPinMapping;

        public PinMappingTapNumberProvider(Func<bool> isXJLink2, Func<PinMapping> getPinMapping)
        {
            m_isXJLink2 = isXJLink2;
            m_getPinMapping = getPinMapping;
        }

        /// <summary>
        /// Evaluated on every access. A null delegate or a null result builds a new Safe mapping
        /// with USB power off.
        /// </summary>
        private PinMapping CurrentPinMapping        
            => m_getPinMapping?.Invoke() ?? PinmapFactory.Create(PinMappingType.Safe, m_isXJLink2.Invoke(), PowerFromUsb.Off);        

        public IEnumerable<int> UsedTapNumbers
        {
            get
            {
                // x is the zero-based index, so tap n is kept when TapsDefined[n-1] is true:
                // [true, false, true, false] gives 1 and 3. Evaluation is deferred and reads the
                // mapping once per candidate.
                return Enumerable.Range(1, 4).Where((_, x) => CurrentPinMapping.TapsDefined[x]);
            }
        }
    }
}
