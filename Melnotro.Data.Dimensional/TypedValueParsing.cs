using System;

namespace Melnotro.Data.Dimensional
{
    // Parsing of typed values with the unit preferences of the text (units without a unit designator fall back to the default unit), and their conversion from values of their dimension.
    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct DimensionlessValue
    {
        public static DimensionlessValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (DimensionlessValue)result : throw new FormatException($"'{text}' is not a valid {nameof(DimensionlessValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct RelativeValue
    {
        public static RelativeValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (RelativeValue)result : throw new FormatException($"'{text}' is not a valid {nameof(RelativeValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct RelativePercentValue
    {
        public static RelativePercentValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (RelativePercentValue)result : throw new FormatException($"'{text}' is not a valid {nameof(RelativePercentValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct LengthValue
    {
        public static LengthValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (LengthValue)result : throw new FormatException($"'{text}' is not a valid {nameof(LengthValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct MassValue
    {
        public static MassValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (MassValue)result : throw new FormatException($"'{text}' is not a valid {nameof(MassValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct ElectricResistanceValue
    {
        public static ElectricResistanceValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (ElectricResistanceValue)result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricResistanceValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct ElectricCapacitanceValue
    {
        public static ElectricCapacitanceValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (ElectricCapacitanceValue)result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricCapacitanceValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct FrequencyValue
    {
        public static FrequencyValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (FrequencyValue)result : throw new FormatException($"'{text}' is not a valid {nameof(FrequencyValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct TemperatureValue
    {
        public static TemperatureValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (TemperatureValue)result : throw new FormatException($"'{text}' is not a valid {nameof(TemperatureValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct PropagationDelayValue
    {
        public static PropagationDelayValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (PropagationDelayValue)result : throw new FormatException($"'{text}' is not a valid {nameof(PropagationDelayValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct ElectricCapacitancePerUnitLengthValue
    {
        public static ElectricCapacitancePerUnitLengthValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (ElectricCapacitancePerUnitLengthValue)result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricCapacitancePerUnitLengthValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct ElectricInductancePerUnitLengthValue
    {
        public static ElectricInductancePerUnitLengthValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (ElectricInductancePerUnitLengthValue)result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricInductancePerUnitLengthValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct ElectricalResistivityValue
    {
        public static ElectricalResistivityValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (ElectricalResistivityValue)result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricalResistivityValue)}.");
    }

    [System.ComponentModel.TypeConverter(typeof(DimValueTypeConverter))]
    public partial struct DielectricStrengthValue
    {
        public static DielectricStrengthValue Parse(string text, IFormatProvider formatProvider, IDimPreferences parsePreferences) =>
            DimValue.TryParse(text, formatProvider, parsePreferences, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (DielectricStrengthValue)result : throw new FormatException($"'{text}' is not a valid {nameof(DielectricStrengthValue)}.");
    }
}

namespace Melnotro.Data.Dimensional
{
    public partial struct MassOunceValue
    {
        /// <summary>A mass; text without a unit is in ounces.</summary>
        public static MassOunceValue Parse(string text) =>
            DimValue.TryParse(text, null, null, ((DimUnitId)DefaultUnit).Dimension, DefaultUnit, out var result)
                ? (MassOunceValue)(MassValue)result : throw new FormatException($"'{text}' is not a valid {nameof(MassOunceValue)}.");
    }
}
