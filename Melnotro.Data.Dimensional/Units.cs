namespace Melnotro.Data.Dimensional
{
    // Unit identifiers per dimension; the numbers are the UnitId of a DimUnitId, and names that
    // repeat a value are other spellings of the same unit.

    public enum DimensionlessUnit { None, PerMeter = None }

    public enum RelativeUnit { Unit, Percent, PartsPerMillion, Percents = Percent }

    public enum LengthUnit
    {
        Meter, Decimeter, Centimeter, Millimeter, MicroMeter, Nanometer, Picometers, Inch, Mil, Microinch,
        Milimeter = Millimeter, Micrometer = MicroMeter, Micrometers = MicroMeter, Micron = MicroMeter,
    }

    public enum MassUnit { Kilogram, Gram, Milligram, Ounce, Ounces = Ounce, oz = Ounce }

    public enum TimeUnit { Second, Millisecond, Microsecond, Nanosecond, Picosecond }

    public enum ElectricCurrentUnit { Ampere, Milliampere, Microampere }

    public enum ElectricVoltageUnit { Volt, Millivolt, Kilovolt }

    public enum ElectricResistanceUnit { Ohm, Milliohm, Kiloohm, Megaohm }

    public enum ElectricConductanceUnit { Siemens, Millisiemens }

    public enum ElectricCapacitanceUnit { Farad, Microfarad, Nanofarad, Picofarad }

    public enum ElectricChargeUnit { Coulomb }

    public enum ElectricInductanceUnit { Henry, Millihenry, Microhenry, Nanohenry }

    public enum PowerUnit { Watt, Milliwatt, Kilowatt }

    public enum FrequencyUnit { Hertz, KiloHertz, MegaHertz, GigaHertz }

    public enum TemperatureUnit { Kelvin, Celsius, Fahrenheit }

    public enum DecibelUnit { Decibel }

    public enum AngleUnit { Radian, Degree, DegMinSec }

    public enum SquareUnit { SquareMeter, SquareMillimeter, SquareInch }

    public enum VolumeUnit { CubicMeter, Liter }

    /// <summary>Delay per unit length; Second and Nanosecond are per metre.</summary>
    public enum PropagationDelayUnit
    {
        Second, Nanosecond, PicosecondPerMeter, PicosecondPerInch, NsPerIn,
        NanoSecondPerMeter = Nanosecond,
    }

    public enum PropagationSpeedUnit { MeterPerSecond }

    public enum ElectricCapacitancePerUnitLengthUnit { FaradPerMeter, PicoFaradPerMeter, PicofaradPerMeter = PicoFaradPerMeter }

    public enum ElectricInductancePerUnitLengthUnit { HenryPerMeter, NanoHenryPerMeter, NanohenryPerMeter = NanoHenryPerMeter }

    public enum ElectricalResistivityUnit { OhmMeter, MegaohmsPerMeter }

    public enum DielectricStrengthUnit { VoltsPerMeter, KilovoltsPerMillimeter }
}
