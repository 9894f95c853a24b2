using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// A unit of a dimension. A value v in this unit is v * Scale + Offset in the standard unit.
    /// </summary>
    public interface IDimUnit
    {
        string Name { get; }
        DimUnitId Id { get; }
        UnitSystem System { get; }
        Dimension Dimension { get; }
        string Designator { get; }
        string DisplayDesignator { get; }
        bool IsStandard { get; }
        decimal Scale { get; }
        decimal Offset { get; }
        bool DoNotAutoselect { get; }
        string GetDisplayDesignator(CultureInfo cultureInfo = null);
    }

    /// <summary>
    /// Describes a typed value (such as <see cref="LengthValue"/>): its dimension and default unit.
    /// </summary>
    public interface IDimDescriptor
    {
        Type ValueType { get; }
        Dimension Dimension { get; }
        DimUnitId DefaultUnit { get; }
    }

    internal sealed class DimUnit : IDimUnit
    {
        public DimUnit(DimUnitId id, string name, string designator, decimal scale, UnitSystem system, bool autoselect, string[] aliases, decimal offset = 0m)
        {
            Id = id;
            Name = name;
            Designator = designator;
            Scale = scale;
            System = system;
            DoNotAutoselect = !autoselect;
            Aliases = aliases ?? new string[0];
            Offset = offset;
        }

        public string Name { get; }
        public DimUnitId Id { get; }
        public UnitSystem System { get; }
        public Dimension Dimension => Id.Dimension;
        public string Designator { get; }
        public string DisplayDesignator => Designator;
        public bool IsStandard => Scale == 1m && Offset == 0m;
        public decimal Scale { get; }
        public decimal Offset { get; }
        public bool DoNotAutoselect { get; }
        public string[] Aliases { get; }

        public string GetDisplayDesignator(CultureInfo cultureInfo = null) => Designator;

        public override string ToString() => Name;
    }

    internal sealed class DimDescriptor : IDimDescriptor
    {
        public DimDescriptor(Type valueType, DimUnitId defaultUnit)
        {
            ValueType = valueType;
            DefaultUnit = defaultUnit;
        }

        public Type ValueType { get; }
        public Dimension Dimension => DefaultUnit.Dimension;
        public DimUnitId DefaultUnit { get; }
    }

    /// <summary>
    /// The table of all known units, and of the typed values bound to dimensions or to units.
    /// </summary>
    public static class DimUnitRepository
    {
        private static readonly Dictionary<DimUnitId, IDimUnit> units = new Dictionary<DimUnitId, IDimUnit>();
        private static readonly Dictionary<Dimension, IReadOnlyList<IDimUnit>> unitsByDimension = new Dictionary<Dimension, IReadOnlyList<IDimUnit>>();

        static DimUnitRepository()
        {
            const UnitSystem M = UnitSystem.Metric, I = UnitSystem.Imperial;
            Add(DimensionlessUnit.None, "", 1m, M, true);
            Add(RelativeUnit.Unit, "", 1m, M, true);
            Add(RelativeUnit.Percent, "%", 0.01m, M, false);
            Add(RelativeUnit.PartsPerMillion, "ppm", 0.000001m, M, false);
            Add(LengthUnit.Meter, "m", 1m, M, true);
            Add(LengthUnit.Decimeter, "dm", 0.1m, M, false);
            Add(LengthUnit.Centimeter, "cm", 0.01m, M, false);
            Add(LengthUnit.Millimeter, "mm", 0.001m, M, true);
            Add(LengthUnit.MicroMeter, "µm", 0.000001m, M, true, "um", "micron");
            Add(LengthUnit.Nanometer, "nm", 1e-9m, M, true);
            Add(LengthUnit.Picometers, "pm", 1e-12m, M, false);
            Add(LengthUnit.Inch, "in", 0.0254m, I, true, "inch", "\"");
            Add(LengthUnit.Mil, "mil", 0.0000254m, I, true, "mils", "th");
            Add(LengthUnit.Microinch, "µin", 0.0000000254m, I, false, "uin");
            Add(MassUnit.Kilogram, "kg", 1m, M, true);
            Add(MassUnit.Gram, "g", 0.001m, M, true);
            Add(MassUnit.Milligram, "mg", 0.000001m, M, true);
            Add(MassUnit.Ounce, "oz", 0.028349523125m, I, true);
            Add(TimeUnit.Second, "s", 1m, M, true);
            Add(TimeUnit.Millisecond, "ms", 0.001m, M, true);
            Add(TimeUnit.Microsecond, "µs", 0.000001m, M, true, "us");
            Add(TimeUnit.Nanosecond, "ns", 1e-9m, M, true);
            Add(TimeUnit.Picosecond, "ps", 1e-12m, M, true);
            Add(ElectricCurrentUnit.Ampere, "A", 1m, M, true);
            Add(ElectricCurrentUnit.Milliampere, "mA", 0.001m, M, true);
            Add(ElectricCurrentUnit.Microampere, "µA", 0.000001m, M, true, "uA");
            Add(ElectricVoltageUnit.Volt, "V", 1m, M, true);
            Add(ElectricVoltageUnit.Millivolt, "mV", 0.001m, M, true);
            Add(ElectricVoltageUnit.Kilovolt, "kV", 1000m, M, true);
            Add(ElectricResistanceUnit.Ohm, "Ω", 1m, M, true, "ohm", "Ohm", "R");
            Add(ElectricResistanceUnit.Milliohm, "mΩ", 0.001m, M, true, "mohm");
            Add(ElectricResistanceUnit.Kiloohm, "kΩ", 1000m, M, true, "kohm", "kOhm");
            Add(ElectricResistanceUnit.Megaohm, "MΩ", 1000000m, M, true, "Mohm", "MOhm", "meg");
            Add(ElectricConductanceUnit.Siemens, "S", 1m, M, true);
            Add(ElectricConductanceUnit.Millisiemens, "mS", 0.001m, M, true);
            Add(ElectricCapacitanceUnit.Farad, "F", 1m, M, true);
            Add(ElectricCapacitanceUnit.Microfarad, "µF", 0.000001m, M, true, "uF");
            Add(ElectricCapacitanceUnit.Nanofarad, "nF", 1e-9m, M, true);
            Add(ElectricCapacitanceUnit.Picofarad, "pF", 1e-12m, M, true);
            Add(ElectricChargeUnit.Coulomb, "C", 1m, M, true);
            Add(ElectricInductanceUnit.Henry, "H", 1m, M, true);
            Add(ElectricInductanceUnit.Millihenry, "mH", 0.001m, M, true);
            Add(ElectricInductanceUnit.Microhenry, "µH", 0.000001m, M, true, "uH");
            Add(ElectricInductanceUnit.Nanohenry, "nH", 1e-9m, M, true);
            Add(PowerUnit.Watt, "W", 1m, M, true);
            Add(PowerUnit.Milliwatt, "mW", 0.001m, M, true);
            Add(PowerUnit.Kilowatt, "kW", 1000m, M, true);
            Add(FrequencyUnit.Hertz, "Hz", 1m, M, true);
            Add(FrequencyUnit.KiloHertz, "kHz", 1000m, M, true);
            Add(FrequencyUnit.MegaHertz, "MHz", 1000000m, M, true);
            Add(FrequencyUnit.GigaHertz, "GHz", 1000000000m, M, true);
            Add(TemperatureUnit.Kelvin, "K", 1m, M, false);
            Add(TemperatureUnit.Celsius, "°C", 1m, M, false, 273.15m, "degC");
            Add(TemperatureUnit.Fahrenheit, "°F", 5m / 9m, I, false, 273.15m - 32m * 5m / 9m, "degF");
            Add(DecibelUnit.Decibel, "dB", 1m, M, false);
            Add(AngleUnit.Radian, "rad", 1m, M, false);
            Add(AngleUnit.Degree, "°", 0.017453292519943295769236907684886m, M, false, "deg");
            Add(AngleUnit.DegMinSec, "°", 0.017453292519943295769236907684886m, M, false);
            Add(SquareUnit.SquareMeter, "m²", 1m, M, true, "m2");
            Add(SquareUnit.SquareMillimeter, "mm²", 0.000001m, M, true, "mm2");
            Add(SquareUnit.SquareInch, "in²", 0.00064516m, I, true, "in2");
            Add(VolumeUnit.CubicMeter, "m³", 1m, M, true, "m3");
            Add(VolumeUnit.Liter, "L", 0.001m, M, false, "l");
            Add(PropagationDelayUnit.Second, "s/m", 1m, M, false);
            Add(PropagationDelayUnit.Nanosecond, "ns/m", 1e-9m, M, true);
            Add(PropagationDelayUnit.PicosecondPerMeter, "ps/m", 1e-12m, M, true);
            Add(PropagationDelayUnit.PicosecondPerInch, "ps/in", 1e-12m / 0.0254m, I, true);
            Add(PropagationDelayUnit.NsPerIn, "ns/in", 1e-9m / 0.0254m, I, true);
            Add(PropagationSpeedUnit.MeterPerSecond, "m/s", 1m, M, true);
            Add(ElectricCapacitancePerUnitLengthUnit.FaradPerMeter, "F/m", 1m, M, false);
            Add(ElectricCapacitancePerUnitLengthUnit.PicoFaradPerMeter, "pF/m", 1e-12m, M, true);
            Add(ElectricInductancePerUnitLengthUnit.HenryPerMeter, "H/m", 1m, M, false);
            Add(ElectricInductancePerUnitLengthUnit.NanoHenryPerMeter, "nH/m", 1e-9m, M, true);
            Add(ElectricalResistivityUnit.OhmMeter, "Ω·m", 1m, M, false, "ohm*m");
            Add(ElectricalResistivityUnit.MegaohmsPerMeter, "MΩ·m", 1000000m, M, true, "Mohm*m");
            Add(DielectricStrengthUnit.VoltsPerMeter, "V/m", 1m, M, false);
            Add(DielectricStrengthUnit.KilovoltsPerMillimeter, "kV/mm", 1000000m, M, true);

            foreach (var group in units.Values.GroupBy(u => u.Dimension))
            {
                unitsByDimension[group.Key] = group.ToList();
            }

            UnitsByType = new Dictionary<Type, IDimUnit>
            {
                { typeof(RelativePercentValue), units[RelativeUnit.Percent] },
                { typeof(LengthMicrometreValue), units[LengthUnit.MicroMeter] },
                { typeof(LengthInchValue), units[LengthUnit.Inch] },
                { typeof(MassOunceValue), units[MassUnit.Ounce] },
            };
        }

        private static void Add(Enum unit, string designator, decimal scale, UnitSystem system, bool autoselect, params string[] aliases) =>
            Add(unit, designator, scale, system, autoselect, 0m, aliases);

        private static void Add(Enum unit, string designator, decimal scale, UnitSystem system, bool autoselect, decimal offset, params string[] aliases)
        {
            var id = ToId(unit);
            units.Add(id, new DimUnit(id, unit.ToString(), designator, scale, system, autoselect, aliases, offset));
        }

        private static DimUnitId ToId(Enum unit)
        {
            // The implicit conversions of DimUnitId carry the dimension of each unit enum.
            var op = typeof(DimUnitId).GetMethod("op_Implicit", new[] { unit.GetType() });
            return (DimUnitId)op.Invoke(null, new object[] { unit });
        }

        /// <summary>All units by identifier.</summary>
        public static IReadOnlyDictionary<DimUnitId, IDimUnit> Units => units;

        /// <summary>The units of each dimension, standard unit first.</summary>
        public static IReadOnlyDictionary<Dimension, IReadOnlyList<IDimUnit>> UnitsByDimension => unitsByDimension;

        public static IReadOnlyList<IDimUnit> GetUnitsForDimension(Dimension dimension) =>
            unitsByDimension.TryGetValue(dimension, out var list) ? list : new IDimUnit[0];

        /// <summary>The standard unit of a dimension (scale 1, offset 0).</summary>
        public static IDimUnit GetStandardUnit(Dimension dimension) =>
            GetUnitsForDimension(dimension).FirstOrDefault(u => u.IsStandard) ?? GetUnitsForDimension(dimension).FirstOrDefault();

        /// <summary>Typed values bound to a dimension, by value type.</summary>
        public static IReadOnlyDictionary<Type, IDimDescriptor> DescriptorsByType { get; } = new Dictionary<Type, IDimDescriptor>
        {
            { typeof(DimensionlessValue), new DimDescriptor(typeof(DimensionlessValue), DimensionlessUnit.None) },
            { typeof(RelativeValue), new DimDescriptor(typeof(RelativeValue), RelativeUnit.Unit) },
            { typeof(LengthValue), new DimDescriptor(typeof(LengthValue), LengthUnit.Meter) },
            { typeof(MassValue), new DimDescriptor(typeof(MassValue), MassUnit.Kilogram) },
            { typeof(ElectricResistanceValue), new DimDescriptor(typeof(ElectricResistanceValue), ElectricResistanceUnit.Ohm) },
            { typeof(ElectricCapacitanceValue), new DimDescriptor(typeof(ElectricCapacitanceValue), ElectricCapacitanceUnit.Farad) },
            { typeof(FrequencyValue), new DimDescriptor(typeof(FrequencyValue), FrequencyUnit.Hertz) },
            { typeof(TemperatureValue), new DimDescriptor(typeof(TemperatureValue), TemperatureUnit.Kelvin) },
            { typeof(PropagationDelayValue), new DimDescriptor(typeof(PropagationDelayValue), PropagationDelayUnit.Second) },
            { typeof(ElectricCapacitancePerUnitLengthValue), new DimDescriptor(typeof(ElectricCapacitancePerUnitLengthValue), ElectricCapacitancePerUnitLengthUnit.FaradPerMeter) },
            { typeof(ElectricInductancePerUnitLengthValue), new DimDescriptor(typeof(ElectricInductancePerUnitLengthValue), ElectricInductancePerUnitLengthUnit.HenryPerMeter) },
            { typeof(ElectricalResistivityValue), new DimDescriptor(typeof(ElectricalResistivityValue), ElectricalResistivityUnit.OhmMeter) },
            { typeof(DielectricStrengthValue), new DimDescriptor(typeof(DielectricStrengthValue), DielectricStrengthUnit.VoltsPerMeter) },
        };

        /// <summary>Typed values bound to one unit, by value type.</summary>
        public static IReadOnlyDictionary<Type, IDimUnit> UnitsByType { get; private set; }

        /// <summary>
        /// Finds a unit by designator or alias, within one dimension when given.
        /// </summary>
        internal static IDimUnit FindByDesignator(string text, Dimension? dimension)
        {
            var candidates = dimension.HasValue ? GetUnitsForDimension(dimension.Value) : (IEnumerable<IDimUnit>)units.Values;
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (var unit in candidates)
                {
                    if (unit.Designator.Length > 0 && string.Equals(unit.Designator, text, comparison)
                        || ((DimUnit)unit).Aliases.Any(a => string.Equals(a, text, comparison)))
                    {
                        return unit;
                    }
                }
            }
            return null;
        }
    }
}
