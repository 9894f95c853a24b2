using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// A value with a unit, typed (such as <see cref="LengthValue"/>) or not (<see cref="DimValue"/>).
    /// </summary>
    public interface IDimValue : IFormattable
    {
        double Value { get; }
        DimUnitId DimUnitId { get; }
        IDimUnit DimUnit { get; }
        DimValue ConvertTo(DimUnitId unitId);
        DimValue ToDimValue();
        string ToString(IFormatProvider formatProvider, IDimPreferences formatPreferences, bool applyPrecision = true);
        string ToInvariantAsIsString();
    }

    /// <summary>
    /// A unit designator found in a text, with the units it may name.
    /// </summary>
    public interface IMatchedPattern
    {
        string Pattern { get; }
        IReadOnlyList<IDimUnit> Units { get; }
    }

    internal sealed class MatchedPattern : IMatchedPattern
    {
        public MatchedPattern(string pattern, IReadOnlyList<IDimUnit> units)
        {
            Pattern = pattern;
            Units = units;
        }

        public string Pattern { get; }
        public IReadOnlyList<IDimUnit> Units { get; }
    }

    public static partial class DimValueNumberExtensions
    {
        /// <summary>A dimensionless value of the number.</summary>
        public static DimensionlessValue Dimensionless(this double value) => new DimensionlessValue(value);
    }

    /// <summary>
    /// A value of any dimension with its unit.
    /// </summary>
    [Serializable]
    public struct DimValue : IDimValue, IComparable, IComparable<DimValue>, IEquatable<DimValue>, IConvertible
    {
        private static readonly Regex NumberPattern = new Regex(@"^\s*([+-]?(?:\d+(?:[.,]\d*)?|[.,]\d+)(?:[eE][+-]?\d+)?)\s*(.*?)\s*$", RegexOptions.Compiled);

        private static readonly (string Prefix, double Factor)[] Prefixes =
        {
            ("T", 1e12), ("G", 1e9), ("M", 1e6), ("meg", 1e6), ("k", 1e3), ("K", 1e3), ("m", 1e-3), ("u", 1e-6), ("µ", 1e-6), ("n", 1e-9), ("p", 1e-12), ("f", 1e-15),
        };

        public DimValue(double value, DimUnitId dimUnitId)
        {
            Value = value;
            DimUnitId = dimUnitId;
        }

        public DimValue(IDimValue value)
            : this(value.Value, value.DimUnitId)
        {
        }

        public double Value { get; }
        public DimUnitId DimUnitId { get; }
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public Dimension Dimension => DimUnitId.Dimension;

        public DimValue ToDimValue() => this;

        /// <summary>The value in the standard unit of its dimension.</summary>
        public double StandardValue => ToStandard(Value, DimUnit);

        public DimValue ConvertTo(DimUnitId unitId)
        {
            if (unitId == DimUnitId)
                return this;
            if (unitId.Dimension != Dimension)
                throw new InvalidOperationException($"Cannot convert {Dimension} to {unitId.Dimension}.");
            return new DimValue(FromStandard(StandardValue, DimUnitRepository.Units[unitId]), unitId);
        }

        public DimValue ToStandardUnit() => ConvertTo(DimUnitRepository.GetStandardUnit(Dimension).Id);

        /// <summary>
        /// Converts to the unit of the system (the value's own when not given) in which the
        /// magnitude is at least one, using the largest such unit.
        /// </summary>
        public DimValue AutoSelectUnit(UnitSystem? system = null)
        {
            var own = DimUnit;
            if (own.Offset != 0m)
                return this;
            var sys = system ?? own.System;
            double magnitude = Math.Abs(StandardValue);
            IDimUnit best = null, smallest = null;
            foreach (var unit in DimUnitRepository.GetUnitsForDimension(Dimension))
            {
                if (unit.System != sys || unit.DoNotAutoselect || unit.Offset != 0m)
                    continue;
                if (smallest == null || unit.Scale < smallest.Scale)
                    smallest = unit;
                if (magnitude >= (double)unit.Scale * (1 - 1e-12) && (best == null || unit.Scale > best.Scale))
                    best = unit;
            }
            var target = magnitude == 0 ? (own.System == sys && !own.DoNotAutoselect ? own : best ?? smallest) : best ?? smallest;
            return target == null ? this : ConvertTo(target.Id);
        }

        public DimValue Abs() => new DimValue(Math.Abs(Value), DimUnitId);

        internal static double ToStandard(double value, IDimUnit unit) => value * (double)unit.Scale + (double)unit.Offset;
        internal static double FromStandard(double value, IDimUnit unit) => (value - (double)unit.Offset) / (double)unit.Scale;

        #region Arithmetic and comparison

        private double ValueIn(DimValue other)
        {
            if (other.Dimension != Dimension)
                throw new InvalidOperationException($"Cannot combine {Dimension} with {other.Dimension}.");
            return other.ConvertTo(DimUnitId).Value;
        }

        public static DimValue operator +(DimValue a, DimValue b) => new DimValue(a.Value + a.ValueIn(b), a.DimUnitId);
        public static DimValue operator -(DimValue a, DimValue b) => new DimValue(a.Value - a.ValueIn(b), a.DimUnitId);
        public static DimValue operator -(DimValue a) => new DimValue(-a.Value, a.DimUnitId);
        public static DimValue operator *(DimValue a, double b) => new DimValue(a.Value * b, a.DimUnitId);
        public static DimValue operator *(double a, DimValue b) => new DimValue(a * b.Value, b.DimUnitId);
        public static DimValue operator /(DimValue a, double b) => new DimValue(a.Value / b, a.DimUnitId);
        public static double operator /(DimValue a, DimValue b) => a.Value / a.ValueIn(b);

        /// <summary>A number is a dimensionless value.</summary>
        public static implicit operator DimValue(double value) => new DimValue(value, DimensionlessUnit.None);

        public int CompareTo(DimValue other)
        {
            if (other.Dimension != Dimension)
                return Dimension.CompareTo(other.Dimension);
            return StandardValue.CompareTo(other.StandardValue);
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            if (obj is IDimValue dim)
                return CompareTo(dim.ToDimValue());
            throw new ArgumentException("Object is not a dimensional value.", nameof(obj));
        }

        public bool Equals(DimValue other) => Dimension == other.Dimension && StandardValue.Equals(other.StandardValue);
        public override bool Equals(object obj) => obj is IDimValue dim && Equals(dim.ToDimValue());
        public override int GetHashCode() => ((int)Dimension * 397) ^ StandardValue.GetHashCode();

        public static bool operator ==(DimValue a, DimValue b) => a.Equals(b);
        public static bool operator !=(DimValue a, DimValue b) => !a.Equals(b);
        public static bool operator <(DimValue a, DimValue b) => a.CompareTo(b) < 0;
        public static bool operator >(DimValue a, DimValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(DimValue a, DimValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(DimValue a, DimValue b) => a.CompareTo(b) >= 0;

        #endregion

        #region Parsing

        /// <summary>
        /// Finds the units whose designator (with or without an SI prefix) may follow the number
        /// in the text, restricted to a dimension or to given units when these are set. In RKM
        /// notation ("4k7") a designator may stand for the decimal point, so such splits are
        /// tried too unless strict.
        /// </summary>
        public static bool SearchMatchedUnits(string text, IFormatProvider formatProvider, IDimPreferences preferences, Dimension? dimension,
            DimUnitId? defaultUnit, IEnumerable<IDimUnit> units, bool allowPrefixes, out IReadOnlyList<IMatchedPattern> matchedPatterns, bool strict = false)
        {
            var patterns = new List<IMatchedPattern>();
            matchedPatterns = patterns;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            var candidates = (units ?? (dimension.HasValue ? DimUnitRepository.GetUnitsForDimension(dimension.Value) : DimUnitRepository.Units.Values)).ToList();
            var suffixes = new List<string>();
            var match = NumberPattern.Match(text);
            if (match.Success && TryParseNumber(match.Groups[1].Value, formatProvider, out _))
                suffixes.Add(match.Groups[2].Value);
            if (!strict)
            {
                var rkm = Regex.Match(text.Trim(), @"^\d+([^\d\s.,]+)\d+$");
                if (rkm.Success)
                    suffixes.Add(rkm.Groups[1].Value);
            }
            foreach (var suffix in suffixes.Where(s => s.Length > 0).Distinct())
            {
                var found = candidates.Where(u => Matches(u, suffix)).ToList();
                if (found.Count == 0 && allowPrefixes)
                {
                    foreach (var (prefix, _) in Prefixes.Where(p => suffix.StartsWith(p.Prefix, StringComparison.Ordinal)))
                        found.AddRange(candidates.Where(u => u.Offset == 0m && Matches(u, suffix.Substring(prefix.Length))));
                }
                if (found.Count > 0)
                    patterns.Add(new MatchedPattern(suffix, found.Distinct().ToList()));
            }
            return patterns.Count > 0;
        }

        private static bool Matches(IDimUnit unit, string designator) =>
            designator.Length > 0 && (unit.Designator == designator || (unit as DimUnit)?.Aliases.Contains(designator) == true);

        public static DimValue Parse(string text) => Parse(text, null, null, null, null);

        public static DimValue Parse(string text, Dimension dimension) => Parse(text, null, null, dimension, null);

        public static DimValue Parse(string text, DimUnitId defaultUnit) => Parse(text, null, null, defaultUnit.Dimension, defaultUnit);

        public static DimValue Parse(string text, IFormatProvider formatProvider, DimPreferences parsePreferences = null, Dimension? dimension = null) =>
            Parse(text, formatProvider, parsePreferences, dimension, null);

        private static DimValue Parse(string text, IFormatProvider formatProvider, IDimPreferences preferences, Dimension? dimension, DimUnitId? defaultUnit)
        {
            if (!TryParse(text, formatProvider, preferences, dimension, defaultUnit, out var result))
                throw new FormatException($"'{text}' is not a valid {(dimension.HasValue ? dimension.Value.ToString() : "dimensional")} value.");
            return result;
        }

        public static bool TryParse(string text, out DimValue result) => TryParse(text, null, null, null, null, out result);

        public static bool TryParse(string text, Dimension dimension, out DimValue result) => TryParse(text, null, null, dimension, null, out result);

        public static bool TryParse(string text, DimUnitId defaultUnit, out DimValue result) =>
            TryParse(text, null, null, defaultUnit.Dimension, defaultUnit, out result);

        public static bool TryParse(string text, IFormatProvider formatProvider, DimPreferences parsePreferences, Dimension? dimension, out DimValue result) =>
            TryParse(text, formatProvider, parsePreferences, dimension, null, out result);

        /// <summary>
        /// Reads a number followed by an optional unit designator, which may carry an SI prefix
        /// ("4.7k" for a resistance is 4.7 kΩ). Without a designator the value takes the default
        /// unit, else the unit the preferences give for the dimension, else the standard unit.
        /// </summary>
        internal static bool TryParse(string text, IFormatProvider formatProvider, IDimPreferences preferences, Dimension? dimension, DimUnitId? defaultUnit, out DimValue result)
        {
            result = default(DimValue);
            if (string.IsNullOrWhiteSpace(text))
                return false;
            var match = NumberPattern.Match(text);
            if (!match.Success)
                return false;
            if (!TryParseNumber(match.Groups[1].Value, formatProvider, out double number))
                return false;
            string suffix = match.Groups[2].Value;

            IDimUnit bare = null;
            if (defaultUnit.HasValue)
                bare = DimUnitRepository.Units[defaultUnit.Value];
            else if (dimension.HasValue)
            {
                var unitId = preferences?.GetUnitPreferences(dimension.Value)?.DimUnitId;
                bare = unitId.HasValue ? DimUnitRepository.Units[unitId.Value] : DimUnitRepository.GetStandardUnit(dimension.Value);
            }
            else
                bare = DimUnitRepository.GetStandardUnit(Dimension.Dimensionless);

            if (suffix.Length == 0)
            {
                if (bare == null)
                    return false;
                result = new DimValue(number, bare.Id);
                return true;
            }

            var unit = DimUnitRepository.FindByDesignator(suffix, dimension);
            if (unit != null)
            {
                result = new DimValue(number, unit.Id);
                return true;
            }

            foreach (var (prefix, factor) in Prefixes)
            {
                if (!suffix.StartsWith(prefix, StringComparison.Ordinal))
                    continue;
                var rest = suffix.Substring(prefix.Length).Trim();
                var baseUnit = rest.Length == 0 ? bare : DimUnitRepository.FindByDesignator(rest, dimension);
                if (baseUnit != null && baseUnit.Offset == 0m)
                {
                    result = new DimValue(number * factor, baseUnit.Id);
                    return true;
                }
            }
            return false;
        }

        private static bool TryParseNumber(string text, IFormatProvider formatProvider, out double number)
        {
            var numberFormat = NumberFormatInfo.GetInstance(formatProvider ?? CultureInfo.CurrentCulture);
            const NumberStyles styles = NumberStyles.Float;
            if (double.TryParse(text, styles, numberFormat, out number))
                return true;
            return double.TryParse(text.Replace(',', '.'), styles, CultureInfo.InvariantCulture, out number);
        }

        #endregion

        #region IConvertible

        /// <summary>Converts to the typed values (such as <see cref="LengthValue"/>) of the dimension, and to numbers.</summary>
        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            if (conversionType == typeof(DimValue) || conversionType == typeof(object) || conversionType == typeof(IDimValue))
                return this;
            if (conversionType == typeof(string))
                return ToString(provider);
            var target = Nullable.GetUnderlyingType(conversionType) ?? conversionType;
            if (typeof(IDimValue).IsAssignableFrom(target))
            {
                var op = target.GetMethod("op_Explicit", new[] { typeof(DimValue) });
                if (op != null)
                    return op.Invoke(null, new object[] { this });
            }
            return Convert.ChangeType(Value, conversionType, provider);
        }

        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        double IConvertible.ToDouble(IFormatProvider provider) => Value;
        decimal IConvertible.ToDecimal(IFormatProvider provider) => (decimal)Value;
        float IConvertible.ToSingle(IFormatProvider provider) => (float)Value;
        string IConvertible.ToString(IFormatProvider provider) => ToString(provider);
        bool IConvertible.ToBoolean(IFormatProvider provider) => throw new InvalidCastException();
        char IConvertible.ToChar(IFormatProvider provider) => throw new InvalidCastException();
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(Value, provider);
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(Value, provider);
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(Value, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(Value, provider);
        int IConvertible.ToInt32(IFormatProvider provider) => Convert.ToInt32(Value, provider);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(Value, provider);
        long IConvertible.ToInt64(IFormatProvider provider) => Convert.ToInt64(Value, provider);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(Value, provider);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => throw new InvalidCastException();

        #endregion

        #region Formatting

        public override string ToString() => ToString(null, DimPreferences.Current);

        public string ToString(IFormatProvider formatProvider) => ToString(formatProvider, DimPreferences.Current);

        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToString(formatProvider, DimPreferences.Current);

        /// <summary>Invariant culture, own unit, full precision: the form that is read back unchanged.</summary>
        public string ToInvariantAsIsString() => ToString(CultureInfo.InvariantCulture, null, false);

        /// <summary>
        /// Formats the value by the preferences: the unit (fixed, chosen for the magnitude or the
        /// value's own), the precision (display step or automatic digits) and the designator.
        /// Without preferences the value is shown in its own unit in full.
        /// </summary>
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true)
        {
            var provider = formatProvider ?? CultureInfo.CurrentCulture;
            var unitPreferences = formatPreferences?.GetUnitPreferences(Dimension);
            var value = this;
            if (unitPreferences?.DimUnitId != null && !unitPreferences.AutoUnitSelection)
                value = ConvertTo(unitPreferences.DimUnitId.Value);
            else if (unitPreferences?.AutoUnitSelection ?? formatPreferences?.AutoUnitSelection ?? false)
                value = AutoSelectUnit(unitPreferences?.System ?? formatPreferences.System);

            string number;
            if (!applyPrecision || formatPreferences == null)
            {
                number = value.Value.ToString("R", provider);
            }
            else
            {
                var system = value.DimUnit.System;
                double rounded = value.Value;
                DimValue step = default(DimValue);
                bool hasStep = false;
                if (unitPreferences != null)
                {
                    foreach (var precision in unitPreferences.DisplayPrecisions)
                    {
                        if (precision.DimUnit.System == system && precision.Dimension == Dimension)
                        {
                            step = precision;
                            hasStep = true;
                        }
                    }
                }
                if (hasStep && step.Value != 0)
                {
                    double stepValue = Math.Abs(step.ConvertTo(value.DimUnitId).Value);
                    rounded = Math.Round(value.Value / stepValue) * stepValue;
                    rounded = new DimUnitAutoPrecision(DimUnitAutoPrecisionType.DimUnitAutoPrecisionTypeSignificant, 15).Round(rounded, value.DimUnitId);
                }
                else
                {
                    DimUnitAutoPrecision autoPrecision = null;
                    if (unitPreferences == null || !unitPreferences.AutoPrecisions.TryGetValue(system, out autoPrecision))
                        autoPrecision = formatPreferences.AutoPrecision;
                    if (autoPrecision != null)
                        rounded = autoPrecision.Round(value.Value, value.DimUnitId);
                }
                number = rounded.ToString("0.###############", provider);
            }

            bool omitDesignator = string.Equals(unitPreferences?.Format, "ND", StringComparison.OrdinalIgnoreCase);
            return omitDesignator ? number : number + value.DimUnit.Designator;
        }

        #endregion
    }
}
