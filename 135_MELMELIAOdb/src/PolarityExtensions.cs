/*
 * Maps polarity text to the enum and back. Parse matches only exact, case-sensitive "POSITIVE" or
 * "NEGATIVE", and any other value gives Invalid. ToOutputString writes Invalid as an empty string.
 */
namespace MELMELIA.Odb
{
    internal static class PolarityExtensions
    {
        public static Polarity Parse(string value)
        {
            switch (value)
            {
                case "POSITIVE": return Polarity.Positive;
                case "NEGATIVE": return Polarity.Negative;
                default: return Polarity.Invalid;
            }
        }

        public static string ToOutputString(this Polarity polarity)
        {
            if (polarity == Polarity.Invalid)
            {
                return "";
            }

            return polarity.ToString().ToUpperInvariant();
        }
    }
}
