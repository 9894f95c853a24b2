using MELMELIA.Common;

namespace MELMELIA.Odb
{
    // Contains the ODB++ unit conversions.  We also simplify a project's units
    // to either metric or imperial, since these are the only two ways of
    // measuring here, no matter what the units of the individual features are.
    internal static class UnitConversion
    {
        /// <summary>
        /// 1 mm is 1000 microns, so 2540 microns gives 2.54 mm.
        /// </summary>
        private const float MicronsToMmDivisor = 1000.0f;
        /// <summary>
        /// 1 mil is 0.0254 mm, so 100 mils gives 2.54 mm.
        /// </summary>
        private const float MilsToMmMultiplier = 0.0254f;
        private const float InchesToMmMultiplier = 25.4f;

        public static float MicronsToMm(float microns)
        {
            return microns / MicronsToMmDivisor;
        }

        public static float MmToMicrons(float mm)
        {
            return mm * MicronsToMmDivisor;
        }

        public static float MilsToMm(float mils)
        {
            return mils * MilsToMmMultiplier;
        }

        public static float MmToMils(float mm)
        {
            return mm / MilsToMmMultiplier;
        }

        public static float InchesToMm(float mils)
        {
            return mils * InchesToMmMultiplier;
        }

        public static double InchesToMm(double mils)
        {
            return mils * InchesToMmMultiplier;
        }

        // Converts a raw length value taken from a symbol or feature file to
        // the odb++ length in consideration of the current project's units.
        public static float FeatureLengthToMm(float rawValue, Units units)
        {
            // Features use different units to symbols. Everything is either
            // metric or imperial: inch or mm, nothing else. But the inch
            // measurement uses a different number for symbols.
            return (units == Units.Inch) ? InchesToMm(rawValue) : rawValue;
        }

        /// <summary>
        /// Symbols use mils for inch projects and microns for metric ones; 10 mils gives 0.254 mm,
        /// 254 microns gives 0.254 mm.
        /// </summary>
        public static float SymbolLengthToMm(float rawValue, Units units)
        {
            return (units == Units.Inch) ? MilsToMm(rawValue) :
                MicronsToMm(rawValue);
        }

        public static float MmToSymbolLength(float rawValue, Units units)
        {
            return (units == Units.Inch) ? MmToMils(rawValue) :
                MmToMicrons(rawValue);
        }
    }
}
