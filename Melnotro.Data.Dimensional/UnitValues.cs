namespace Melnotro.Data.Dimensional
{
    // One unit of each of these units, to write values as "5 * Length.Mil".

    public static class Length
    {
        public static LengthValue Meter => new LengthValue(1, LengthUnit.Meter);
        public static LengthValue Millimeter => new LengthValue(1, LengthUnit.Millimeter);
        public static LengthValue Micrometre => new LengthValue(1, LengthUnit.MicroMeter);
        public static LengthValue Mil => new LengthValue(1, LengthUnit.Mil);
        public static LengthValue Inch => new LengthValue(1, LengthUnit.Inch);
    }

    public static class Mass
    {
        public static MassValue Ounce => new MassValue(1, MassUnit.Ounce);
    }

    public static class Relative
    {
        public static RelativePercentValue Percent => new RelativePercentValue(1, RelativeUnit.Percent);
    }

    public static class ElectricResistance
    {
        public static ElectricResistanceValue Ohm => new ElectricResistanceValue(1, ElectricResistanceUnit.Ohm);
    }

    public static partial class DimValueNumberExtensions
    {
        public static LengthValue Mil(this double value) => new LengthValue(value, LengthUnit.Mil);
        public static ElectricResistanceValue Ohm(this double value) => new ElectricResistanceValue(value, ElectricResistanceUnit.Ohm);
    }
}
