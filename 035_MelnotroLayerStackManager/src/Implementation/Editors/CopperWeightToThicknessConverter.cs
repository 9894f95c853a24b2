/*
 * Converts copper weight in ounces to thickness and back through a fixed table of nine standard
 * weights. A value no more than a set precision above the table's largest entry snaps to the
 * nearest table entry. Larger values fall back to a formula.
 */
using System.Collections.Generic;
using Melnotro.Data.Dimensional;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public static class CopperWeightToThicknessConverter
    {
        /// <summary>
        /// Both conversion directions search this table: by key for weight-to-thickness and by
        /// value for thickness-to-weight. The largest entries are 4 oz and 140 µm.
        /// </summary>
        private static Dictionary<MassValue, LengthValue> OunceToUm { get; } = new Dictionary<MassValue, LengthValue>
        {
            { new MassValue(1d / 8, MassUnit.Ounce), new LengthValue(4.5d, LengthUnit.MicroMeter) },
            { new MassValue(1d / 4, MassUnit.Ounce), new LengthValue(9d, LengthUnit.MicroMeter) },
            { new MassValue(1d / 3, MassUnit.Ounce), new LengthValue(12d, LengthUnit.MicroMeter) },
            { new MassValue(1d / 2, MassUnit.Ounce), new LengthValue(17.5d, LengthUnit.MicroMeter) },
            { new MassValue(3d / 4, MassUnit.Ounce), new LengthValue(25d, LengthUnit.MicroMeter) },
            { new MassValue(1d, MassUnit.Ounce), new LengthValue(35d, LengthUnit.MicroMeter) },
            { new MassValue(2d, MassUnit.Ounce), new LengthValue(70d, LengthUnit.MicroMeter) },
            { new MassValue(3d, MassUnit.Ounce), new LengthValue(105d, LengthUnit.MicroMeter) },
            { new MassValue(4d, MassUnit.Ounce), new LengthValue(140d, LengthUnit.MicroMeter) }
        };

        private static Dictionary<MassValue, LengthValue> OunceToMil { get; } = new Dictionary<MassValue, LengthValue>
        {
            { new MassValue(1d / 8, MassUnit.Ounce), new LengthValue(0.175d, LengthUnit.Mil) },
            { new MassValue(1d / 4, MassUnit.Ounce), new LengthValue(0.35d, LengthUnit.Mil) },
            { new MassValue(1d / 3, MassUnit.Ounce), new LengthValue(0.47d, LengthUnit.Mil) },
            { new MassValue(1d / 2, MassUnit.Ounce), new LengthValue(0.7d, LengthUnit.Mil) },
            { new MassValue(3d / 4, MassUnit.Ounce), new LengthValue(1d, LengthUnit.Mil) },
            { new MassValue(1d, MassUnit.Ounce), new LengthValue(1.4d, LengthUnit.Mil) },
            { new MassValue(2d, MassUnit.Ounce), new LengthValue(2.8d, LengthUnit.Mil) },
            { new MassValue(3d, MassUnit.Ounce), new LengthValue(4.2d, LengthUnit.Mil) },
            { new MassValue(4d, MassUnit.Ounce), new LengthValue(5.6d, LengthUnit.Mil) }
        };

        private const double CooperDensity = 0.714;

        /// <summary>
        /// A weight more than 1/2 oz above the table's 4 oz maximum uses the formula. Exactly 4.5
        /// oz still snaps to 4 oz, giving 140 µm.
        /// </summary>
        private static readonly MassValue MassValuePrecision = new MassValue(1d / 2, MassUnit.Ounce);

        /// <summary>
        /// A thickness more than 0.5 mil above the table's 140 µm maximum uses
        /// RoundedWeightFromThickness instead of a table entry.
        /// </summary>
        private static readonly LengthValue LengthValuePrecision =
            new LengthValue(0.5d, LengthUnit.Mil);

        /// <summary>
        /// Example: 0.6 oz is within range, and its nearest key is 1/2 oz, so the result is 17.5
        /// µm. At 5 oz the value is out of range, so the result is 5 × 35 = 175 µm.
        /// </summary>
        public static LengthValue WeightToThickness(MassValue weight) =>
            OunceToUm.GetEnumValueByDimValueOrDefault(
                c => c.Key,
                weight,
                MassValuePrecision,
                ThicknessFromWeight,
                c => c.Value);

        /// <summary>
        /// Example: 20 µm is nearest the 17.5 µm entry, so the result is 1/2 oz.
        /// </summary>
        public static MassValue ThicknessToWeight(LengthValue thickness) =>
            OunceToUm
                .GetEnumValueByDimValueOrDefault(
                    c => c.Value,
                    thickness,
                    LengthValuePrecision,
                    RoundedWeightFromThickness,
                    x => x.Key);

        /// <summary>
        /// Scales linearly at 35 µm per ounce, matching the table's 1 oz entry.
        /// </summary>
        private static LengthValue ThicknessFromWeight(DimValue weight) =>
            new LengthValue(weight.ConvertTo(MassUnit.Ounce).Value * 35d, LengthUnit.MicroMeter);

        /// <summary>
        /// Multiplies the thickness in mil by 0.714 and rounds to whole ounces with Math.Round's
        /// default banker's rounding. Example: 8 mil × 0.714 = 5.712, which gives 6 oz.
        /// </summary>
        private static MassValue RoundedWeightFromThickness(DimValue thickness) =>
            new MassValue(
                System.Math.Round(thickness.ConvertTo(LengthUnit.Mil).Value * CooperDensity),
                MassUnit.Ounce);
    }
}
