using System.Linq;

namespace MELMELIA.Hwif.XJLink1
{
    partial struct PllParameters
    {
        /// <summary>
        /// The table entry with the highest TCK not above the requested one (the lowest entry for
        /// requests below 100 kHz), so the chain is never clocked faster than asked.
        /// </summary>
        internal static PllParameters CalcBestPllParameters(Common.Frequency requested)
        {
            var best = Values[0];
            foreach (var p in Values.Where(p => p.TckFrequency <= requested))
                best = p;
            return best;
        }
    }
}
