/*
 * Turns a frequency into a short preamble token. It uses the largest unit that divides it exactly,
 * adding an M or K suffix, or gives plain hertz digits.
 */
namespace MELMELIA.ProjectClasses
{
    internal static class FrequencyExtensions
    {
        public static string FormatForPreamble(this Common.Frequency frequency)
        {
            uint freqHz = frequency.ToHz();

            if (freqHz == 0U)
            {
                return "0";
            }

            // For example, 2500000 Hz is not a whole number of megahertz, so it becomes 2500K,
            // while 12345 Hz stays as 12345.
            if (freqHz % 1000000U == 0U)
            {
                return string.Format("{0}M", freqHz / 1000000U);
            }

            if (freqHz % 1000U == 0U)
            {
                return string.Format("{0}K", freqHz / 1000U);
            }

            return freqHz.ToString();
        }
    }
}
