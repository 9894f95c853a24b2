using System;

namespace Melnotro.Data.Dimensional
{
    // Typed values: one struct per dimension, over the arithmetic of DimValue (generated from one template).
    [Serializable]
    public partial struct DimensionlessValue : IDimValue, IComparable, IComparable<DimensionlessValue>, IEquatable<DimensionlessValue>
    {
        public static readonly DimensionlessUnit DefaultUnit = DimensionlessUnit.None;
        public static readonly DimensionlessValue Zero = new DimensionlessValue(0d, DefaultUnit);
        private readonly double value;
        private readonly DimensionlessUnit unit;

        public DimensionlessValue(double value) : this(value, DefaultUnit) { }
        public DimensionlessValue(double value, DimensionlessUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public DimensionlessUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public DimensionlessValue ConvertTo(DimensionlessUnit targetUnit) => (DimensionlessValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public DimensionlessValue Abs() => new DimensionlessValue(Math.Abs(value), unit);

        public static implicit operator DimValue(DimensionlessValue v) => v.ToDimValue();
        public static explicit operator DimensionlessValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new DimensionlessValue(v.Value, (DimensionlessUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(DimensionlessValue)}.");
        public static explicit operator double(DimensionlessValue v) => v.value;
        public static explicit operator DimensionlessValue(double v) => new DimensionlessValue(v, DefaultUnit);
        public static DimensionlessValue operator +(DimensionlessValue a, DimensionlessValue b) => (DimensionlessValue)(a.ToDimValue() + b.ToDimValue());
        public static DimensionlessValue operator -(DimensionlessValue a, DimensionlessValue b) => (DimensionlessValue)(a.ToDimValue() - b.ToDimValue());
        public static DimensionlessValue operator -(DimensionlessValue a) => new DimensionlessValue(-a.value, a.unit);
        public static DimensionlessValue operator *(DimensionlessValue a, double b) => new DimensionlessValue(a.value * b, a.unit);
        public static DimensionlessValue operator *(double a, DimensionlessValue b) => new DimensionlessValue(a * b.value, b.unit);
        public static DimensionlessValue operator /(DimensionlessValue a, double b) => new DimensionlessValue(a.value / b, a.unit);
        public static double operator /(DimensionlessValue a, DimensionlessValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(DimensionlessValue a, DimensionlessValue b) => a.Equals(b);
        public static bool operator !=(DimensionlessValue a, DimensionlessValue b) => !a.Equals(b);
        public static bool operator <(DimensionlessValue a, DimensionlessValue b) => a.CompareTo(b) < 0;
        public static bool operator >(DimensionlessValue a, DimensionlessValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(DimensionlessValue a, DimensionlessValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(DimensionlessValue a, DimensionlessValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(DimensionlessValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(DimensionlessValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static DimensionlessValue Parse(string text) => Parse(text, null);
        public static DimensionlessValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(DimensionlessValue)}.");
        public static bool TryParse(string text, out DimensionlessValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, DimensionlessUnit defaultUnit, out DimensionlessValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, DimensionlessUnit defaultUnit, out DimensionlessValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (DimensionlessValue)dim : default(DimensionlessValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct RelativeValue : IDimValue, IComparable, IComparable<RelativeValue>, IEquatable<RelativeValue>
    {
        public static readonly RelativeUnit DefaultUnit = RelativeUnit.Unit;
        public static readonly RelativeValue Zero = new RelativeValue(0d, DefaultUnit);
        private readonly double value;
        private readonly RelativeUnit unit;

        public RelativeValue(double value) : this(value, DefaultUnit) { }
        public RelativeValue(double value, RelativeUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public RelativeUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public RelativeValue ConvertTo(RelativeUnit targetUnit) => (RelativeValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public RelativeValue Abs() => new RelativeValue(Math.Abs(value), unit);

        public static implicit operator DimValue(RelativeValue v) => v.ToDimValue();
        public static explicit operator RelativeValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new RelativeValue(v.Value, (RelativeUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(RelativeValue)}.");
        public static explicit operator double(RelativeValue v) => v.value;
        public static explicit operator RelativeValue(double v) => new RelativeValue(v, DefaultUnit);
        public static RelativeValue operator +(RelativeValue a, RelativeValue b) => (RelativeValue)(a.ToDimValue() + b.ToDimValue());
        public static RelativeValue operator -(RelativeValue a, RelativeValue b) => (RelativeValue)(a.ToDimValue() - b.ToDimValue());
        public static RelativeValue operator -(RelativeValue a) => new RelativeValue(-a.value, a.unit);
        public static RelativeValue operator *(RelativeValue a, double b) => new RelativeValue(a.value * b, a.unit);
        public static RelativeValue operator *(double a, RelativeValue b) => new RelativeValue(a * b.value, b.unit);
        public static RelativeValue operator /(RelativeValue a, double b) => new RelativeValue(a.value / b, a.unit);
        public static double operator /(RelativeValue a, RelativeValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(RelativeValue a, RelativeValue b) => a.Equals(b);
        public static bool operator !=(RelativeValue a, RelativeValue b) => !a.Equals(b);
        public static bool operator <(RelativeValue a, RelativeValue b) => a.CompareTo(b) < 0;
        public static bool operator >(RelativeValue a, RelativeValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(RelativeValue a, RelativeValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(RelativeValue a, RelativeValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(RelativeValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(RelativeValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static RelativeValue Parse(string text) => Parse(text, null);
        public static RelativeValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(RelativeValue)}.");
        public static bool TryParse(string text, out RelativeValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, RelativeUnit defaultUnit, out RelativeValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, RelativeUnit defaultUnit, out RelativeValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (RelativeValue)dim : default(RelativeValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct RelativePercentValue : IDimValue, IComparable, IComparable<RelativePercentValue>, IEquatable<RelativePercentValue>
    {
        public static readonly RelativeUnit DefaultUnit = RelativeUnit.Percent;
        public static readonly RelativePercentValue Zero = new RelativePercentValue(0d, DefaultUnit);
        private readonly double value;
        private readonly RelativeUnit unit;

        public RelativePercentValue(double value) : this(value, DefaultUnit) { }
        public RelativePercentValue(double value, RelativeUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public RelativeUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public RelativePercentValue ConvertTo(RelativeUnit targetUnit) => (RelativePercentValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public RelativePercentValue Abs() => new RelativePercentValue(Math.Abs(value), unit);

        public static implicit operator DimValue(RelativePercentValue v) => v.ToDimValue();
        public static explicit operator RelativePercentValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new RelativePercentValue(v.Value, (RelativeUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(RelativePercentValue)}.");
        public static explicit operator double(RelativePercentValue v) => v.value;
        public static explicit operator RelativePercentValue(double v) => new RelativePercentValue(v, DefaultUnit);
        public static RelativePercentValue operator +(RelativePercentValue a, RelativePercentValue b) => (RelativePercentValue)(a.ToDimValue() + b.ToDimValue());
        public static RelativePercentValue operator -(RelativePercentValue a, RelativePercentValue b) => (RelativePercentValue)(a.ToDimValue() - b.ToDimValue());
        public static RelativePercentValue operator -(RelativePercentValue a) => new RelativePercentValue(-a.value, a.unit);
        public static RelativePercentValue operator *(RelativePercentValue a, double b) => new RelativePercentValue(a.value * b, a.unit);
        public static RelativePercentValue operator *(double a, RelativePercentValue b) => new RelativePercentValue(a * b.value, b.unit);
        public static RelativePercentValue operator /(RelativePercentValue a, double b) => new RelativePercentValue(a.value / b, a.unit);
        public static double operator /(RelativePercentValue a, RelativePercentValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(RelativePercentValue a, RelativePercentValue b) => a.Equals(b);
        public static bool operator !=(RelativePercentValue a, RelativePercentValue b) => !a.Equals(b);
        public static bool operator <(RelativePercentValue a, RelativePercentValue b) => a.CompareTo(b) < 0;
        public static bool operator >(RelativePercentValue a, RelativePercentValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(RelativePercentValue a, RelativePercentValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(RelativePercentValue a, RelativePercentValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(RelativePercentValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(RelativePercentValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static RelativePercentValue Parse(string text) => Parse(text, null);
        public static RelativePercentValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(RelativePercentValue)}.");
        public static bool TryParse(string text, out RelativePercentValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, RelativeUnit defaultUnit, out RelativePercentValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, RelativeUnit defaultUnit, out RelativePercentValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (RelativePercentValue)dim : default(RelativePercentValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct LengthValue : IDimValue, IComparable, IComparable<LengthValue>, IEquatable<LengthValue>
    {
        public static readonly LengthUnit DefaultUnit = LengthUnit.Mil; // the stack-up code keeps lengths in mils
        public static readonly LengthValue Zero = new LengthValue(0d, DefaultUnit);
        private readonly double value;
        private readonly LengthUnit unit;

        public LengthValue(double value) : this(value, DefaultUnit) { }
        public LengthValue(double value, LengthUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public LengthUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public LengthValue ConvertTo(LengthUnit targetUnit) => (LengthValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public LengthValue Abs() => new LengthValue(Math.Abs(value), unit);

        public static implicit operator DimValue(LengthValue v) => v.ToDimValue();
        public static explicit operator LengthValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new LengthValue(v.Value, (LengthUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(LengthValue)}.");
        public static explicit operator double(LengthValue v) => v.value;
        public static explicit operator LengthValue(double v) => new LengthValue(v, DefaultUnit);
        public static LengthValue operator +(LengthValue a, LengthValue b) => (LengthValue)(a.ToDimValue() + b.ToDimValue());
        public static LengthValue operator -(LengthValue a, LengthValue b) => (LengthValue)(a.ToDimValue() - b.ToDimValue());
        public static LengthValue operator -(LengthValue a) => new LengthValue(-a.value, a.unit);
        public static LengthValue operator *(LengthValue a, double b) => new LengthValue(a.value * b, a.unit);
        public static LengthValue operator *(double a, LengthValue b) => new LengthValue(a * b.value, b.unit);
        public static LengthValue operator /(LengthValue a, double b) => new LengthValue(a.value / b, a.unit);
        public static double operator /(LengthValue a, LengthValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(LengthValue a, LengthValue b) => a.Equals(b);
        public static bool operator !=(LengthValue a, LengthValue b) => !a.Equals(b);
        public static bool operator <(LengthValue a, LengthValue b) => a.CompareTo(b) < 0;
        public static bool operator >(LengthValue a, LengthValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(LengthValue a, LengthValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(LengthValue a, LengthValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(LengthValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(LengthValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static LengthValue Parse(string text) => Parse(text, null);
        public static LengthValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(LengthValue)}.");
        public static bool TryParse(string text, out LengthValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, LengthUnit defaultUnit, out LengthValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, LengthUnit defaultUnit, out LengthValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (LengthValue)dim : default(LengthValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct MassValue : IDimValue, IComparable, IComparable<MassValue>, IEquatable<MassValue>
    {
        public static readonly MassUnit DefaultUnit = MassUnit.Kilogram;
        public static readonly MassValue Zero = new MassValue(0d, DefaultUnit);
        private readonly double value;
        private readonly MassUnit unit;

        public MassValue(double value) : this(value, DefaultUnit) { }
        public MassValue(double value, MassUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public MassUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public MassValue ConvertTo(MassUnit targetUnit) => (MassValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public MassValue Abs() => new MassValue(Math.Abs(value), unit);

        public static implicit operator DimValue(MassValue v) => v.ToDimValue();
        public static explicit operator MassValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new MassValue(v.Value, (MassUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(MassValue)}.");
        public static explicit operator double(MassValue v) => v.value;
        public static explicit operator MassValue(double v) => new MassValue(v, DefaultUnit);
        public static MassValue operator +(MassValue a, MassValue b) => (MassValue)(a.ToDimValue() + b.ToDimValue());
        public static MassValue operator -(MassValue a, MassValue b) => (MassValue)(a.ToDimValue() - b.ToDimValue());
        public static MassValue operator -(MassValue a) => new MassValue(-a.value, a.unit);
        public static MassValue operator *(MassValue a, double b) => new MassValue(a.value * b, a.unit);
        public static MassValue operator *(double a, MassValue b) => new MassValue(a * b.value, b.unit);
        public static MassValue operator /(MassValue a, double b) => new MassValue(a.value / b, a.unit);
        public static double operator /(MassValue a, MassValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(MassValue a, MassValue b) => a.Equals(b);
        public static bool operator !=(MassValue a, MassValue b) => !a.Equals(b);
        public static bool operator <(MassValue a, MassValue b) => a.CompareTo(b) < 0;
        public static bool operator >(MassValue a, MassValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(MassValue a, MassValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(MassValue a, MassValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(MassValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(MassValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static MassValue Parse(string text) => Parse(text, null);
        public static MassValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(MassValue)}.");
        public static bool TryParse(string text, out MassValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, MassUnit defaultUnit, out MassValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, MassUnit defaultUnit, out MassValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (MassValue)dim : default(MassValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct ElectricResistanceValue : IDimValue, IComparable, IComparable<ElectricResistanceValue>, IEquatable<ElectricResistanceValue>
    {
        public static readonly ElectricResistanceUnit DefaultUnit = ElectricResistanceUnit.Ohm;
        public static readonly ElectricResistanceValue Zero = new ElectricResistanceValue(0d, DefaultUnit);
        private readonly double value;
        private readonly ElectricResistanceUnit unit;

        public ElectricResistanceValue(double value) : this(value, DefaultUnit) { }
        public ElectricResistanceValue(double value, ElectricResistanceUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public ElectricResistanceUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public ElectricResistanceValue ConvertTo(ElectricResistanceUnit targetUnit) => (ElectricResistanceValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public ElectricResistanceValue Abs() => new ElectricResistanceValue(Math.Abs(value), unit);

        public static implicit operator DimValue(ElectricResistanceValue v) => v.ToDimValue();
        public static explicit operator ElectricResistanceValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new ElectricResistanceValue(v.Value, (ElectricResistanceUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(ElectricResistanceValue)}.");
        public static explicit operator double(ElectricResistanceValue v) => v.value;
        public static explicit operator ElectricResistanceValue(double v) => new ElectricResistanceValue(v, DefaultUnit);
        public static ElectricResistanceValue operator +(ElectricResistanceValue a, ElectricResistanceValue b) => (ElectricResistanceValue)(a.ToDimValue() + b.ToDimValue());
        public static ElectricResistanceValue operator -(ElectricResistanceValue a, ElectricResistanceValue b) => (ElectricResistanceValue)(a.ToDimValue() - b.ToDimValue());
        public static ElectricResistanceValue operator -(ElectricResistanceValue a) => new ElectricResistanceValue(-a.value, a.unit);
        public static ElectricResistanceValue operator *(ElectricResistanceValue a, double b) => new ElectricResistanceValue(a.value * b, a.unit);
        public static ElectricResistanceValue operator *(double a, ElectricResistanceValue b) => new ElectricResistanceValue(a * b.value, b.unit);
        public static ElectricResistanceValue operator /(ElectricResistanceValue a, double b) => new ElectricResistanceValue(a.value / b, a.unit);
        public static double operator /(ElectricResistanceValue a, ElectricResistanceValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(ElectricResistanceValue a, ElectricResistanceValue b) => a.Equals(b);
        public static bool operator !=(ElectricResistanceValue a, ElectricResistanceValue b) => !a.Equals(b);
        public static bool operator <(ElectricResistanceValue a, ElectricResistanceValue b) => a.CompareTo(b) < 0;
        public static bool operator >(ElectricResistanceValue a, ElectricResistanceValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(ElectricResistanceValue a, ElectricResistanceValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(ElectricResistanceValue a, ElectricResistanceValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(ElectricResistanceValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(ElectricResistanceValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static ElectricResistanceValue Parse(string text) => Parse(text, null);
        public static ElectricResistanceValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricResistanceValue)}.");
        public static bool TryParse(string text, out ElectricResistanceValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, ElectricResistanceUnit defaultUnit, out ElectricResistanceValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, ElectricResistanceUnit defaultUnit, out ElectricResistanceValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (ElectricResistanceValue)dim : default(ElectricResistanceValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct ElectricCapacitanceValue : IDimValue, IComparable, IComparable<ElectricCapacitanceValue>, IEquatable<ElectricCapacitanceValue>
    {
        public static readonly ElectricCapacitanceUnit DefaultUnit = ElectricCapacitanceUnit.Farad;
        public static readonly ElectricCapacitanceValue Zero = new ElectricCapacitanceValue(0d, DefaultUnit);
        private readonly double value;
        private readonly ElectricCapacitanceUnit unit;

        public ElectricCapacitanceValue(double value) : this(value, DefaultUnit) { }
        public ElectricCapacitanceValue(double value, ElectricCapacitanceUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public ElectricCapacitanceUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public ElectricCapacitanceValue ConvertTo(ElectricCapacitanceUnit targetUnit) => (ElectricCapacitanceValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public ElectricCapacitanceValue Abs() => new ElectricCapacitanceValue(Math.Abs(value), unit);

        public static implicit operator DimValue(ElectricCapacitanceValue v) => v.ToDimValue();
        public static explicit operator ElectricCapacitanceValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new ElectricCapacitanceValue(v.Value, (ElectricCapacitanceUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(ElectricCapacitanceValue)}.");
        public static explicit operator double(ElectricCapacitanceValue v) => v.value;
        public static explicit operator ElectricCapacitanceValue(double v) => new ElectricCapacitanceValue(v, DefaultUnit);
        public static ElectricCapacitanceValue operator +(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => (ElectricCapacitanceValue)(a.ToDimValue() + b.ToDimValue());
        public static ElectricCapacitanceValue operator -(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => (ElectricCapacitanceValue)(a.ToDimValue() - b.ToDimValue());
        public static ElectricCapacitanceValue operator -(ElectricCapacitanceValue a) => new ElectricCapacitanceValue(-a.value, a.unit);
        public static ElectricCapacitanceValue operator *(ElectricCapacitanceValue a, double b) => new ElectricCapacitanceValue(a.value * b, a.unit);
        public static ElectricCapacitanceValue operator *(double a, ElectricCapacitanceValue b) => new ElectricCapacitanceValue(a * b.value, b.unit);
        public static ElectricCapacitanceValue operator /(ElectricCapacitanceValue a, double b) => new ElectricCapacitanceValue(a.value / b, a.unit);
        public static double operator /(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => a.Equals(b);
        public static bool operator !=(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => !a.Equals(b);
        public static bool operator <(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => a.CompareTo(b) < 0;
        public static bool operator >(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(ElectricCapacitanceValue a, ElectricCapacitanceValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(ElectricCapacitanceValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(ElectricCapacitanceValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static ElectricCapacitanceValue Parse(string text) => Parse(text, null);
        public static ElectricCapacitanceValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricCapacitanceValue)}.");
        public static bool TryParse(string text, out ElectricCapacitanceValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, ElectricCapacitanceUnit defaultUnit, out ElectricCapacitanceValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, ElectricCapacitanceUnit defaultUnit, out ElectricCapacitanceValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (ElectricCapacitanceValue)dim : default(ElectricCapacitanceValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct FrequencyValue : IDimValue, IComparable, IComparable<FrequencyValue>, IEquatable<FrequencyValue>
    {
        public static readonly FrequencyUnit DefaultUnit = FrequencyUnit.Hertz;
        public static readonly FrequencyValue Zero = new FrequencyValue(0d, DefaultUnit);
        private readonly double value;
        private readonly FrequencyUnit unit;

        public FrequencyValue(double value) : this(value, DefaultUnit) { }
        public FrequencyValue(double value, FrequencyUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public FrequencyUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public FrequencyValue ConvertTo(FrequencyUnit targetUnit) => (FrequencyValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public FrequencyValue Abs() => new FrequencyValue(Math.Abs(value), unit);

        public static implicit operator DimValue(FrequencyValue v) => v.ToDimValue();
        public static explicit operator FrequencyValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new FrequencyValue(v.Value, (FrequencyUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(FrequencyValue)}.");
        public static explicit operator double(FrequencyValue v) => v.value;
        public static explicit operator FrequencyValue(double v) => new FrequencyValue(v, DefaultUnit);
        public static FrequencyValue operator +(FrequencyValue a, FrequencyValue b) => (FrequencyValue)(a.ToDimValue() + b.ToDimValue());
        public static FrequencyValue operator -(FrequencyValue a, FrequencyValue b) => (FrequencyValue)(a.ToDimValue() - b.ToDimValue());
        public static FrequencyValue operator -(FrequencyValue a) => new FrequencyValue(-a.value, a.unit);
        public static FrequencyValue operator *(FrequencyValue a, double b) => new FrequencyValue(a.value * b, a.unit);
        public static FrequencyValue operator *(double a, FrequencyValue b) => new FrequencyValue(a * b.value, b.unit);
        public static FrequencyValue operator /(FrequencyValue a, double b) => new FrequencyValue(a.value / b, a.unit);
        public static double operator /(FrequencyValue a, FrequencyValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(FrequencyValue a, FrequencyValue b) => a.Equals(b);
        public static bool operator !=(FrequencyValue a, FrequencyValue b) => !a.Equals(b);
        public static bool operator <(FrequencyValue a, FrequencyValue b) => a.CompareTo(b) < 0;
        public static bool operator >(FrequencyValue a, FrequencyValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(FrequencyValue a, FrequencyValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(FrequencyValue a, FrequencyValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(FrequencyValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(FrequencyValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static FrequencyValue Parse(string text) => Parse(text, null);
        public static FrequencyValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(FrequencyValue)}.");
        public static bool TryParse(string text, out FrequencyValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, FrequencyUnit defaultUnit, out FrequencyValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, FrequencyUnit defaultUnit, out FrequencyValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (FrequencyValue)dim : default(FrequencyValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct TemperatureValue : IDimValue, IComparable, IComparable<TemperatureValue>, IEquatable<TemperatureValue>
    {
        public static readonly TemperatureUnit DefaultUnit = TemperatureUnit.Kelvin;
        public static readonly TemperatureValue Zero = new TemperatureValue(0d, DefaultUnit);
        private readonly double value;
        private readonly TemperatureUnit unit;

        public TemperatureValue(double value) : this(value, DefaultUnit) { }
        public TemperatureValue(double value, TemperatureUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public TemperatureUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public TemperatureValue ConvertTo(TemperatureUnit targetUnit) => (TemperatureValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public TemperatureValue Abs() => new TemperatureValue(Math.Abs(value), unit);

        public static implicit operator DimValue(TemperatureValue v) => v.ToDimValue();
        public static explicit operator TemperatureValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new TemperatureValue(v.Value, (TemperatureUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(TemperatureValue)}.");
        public static explicit operator double(TemperatureValue v) => v.value;
        public static explicit operator TemperatureValue(double v) => new TemperatureValue(v, DefaultUnit);
        public static TemperatureValue operator +(TemperatureValue a, TemperatureValue b) => (TemperatureValue)(a.ToDimValue() + b.ToDimValue());
        public static TemperatureValue operator -(TemperatureValue a, TemperatureValue b) => (TemperatureValue)(a.ToDimValue() - b.ToDimValue());
        public static TemperatureValue operator -(TemperatureValue a) => new TemperatureValue(-a.value, a.unit);
        public static TemperatureValue operator *(TemperatureValue a, double b) => new TemperatureValue(a.value * b, a.unit);
        public static TemperatureValue operator *(double a, TemperatureValue b) => new TemperatureValue(a * b.value, b.unit);
        public static TemperatureValue operator /(TemperatureValue a, double b) => new TemperatureValue(a.value / b, a.unit);
        public static double operator /(TemperatureValue a, TemperatureValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(TemperatureValue a, TemperatureValue b) => a.Equals(b);
        public static bool operator !=(TemperatureValue a, TemperatureValue b) => !a.Equals(b);
        public static bool operator <(TemperatureValue a, TemperatureValue b) => a.CompareTo(b) < 0;
        public static bool operator >(TemperatureValue a, TemperatureValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(TemperatureValue a, TemperatureValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(TemperatureValue a, TemperatureValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(TemperatureValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(TemperatureValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static TemperatureValue Parse(string text) => Parse(text, null);
        public static TemperatureValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(TemperatureValue)}.");
        public static bool TryParse(string text, out TemperatureValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, TemperatureUnit defaultUnit, out TemperatureValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, TemperatureUnit defaultUnit, out TemperatureValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (TemperatureValue)dim : default(TemperatureValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct PropagationDelayValue : IDimValue, IComparable, IComparable<PropagationDelayValue>, IEquatable<PropagationDelayValue>
    {
        public static readonly PropagationDelayUnit DefaultUnit = PropagationDelayUnit.Second;
        public static readonly PropagationDelayValue Zero = new PropagationDelayValue(0d, DefaultUnit);
        private readonly double value;
        private readonly PropagationDelayUnit unit;

        public PropagationDelayValue(double value) : this(value, DefaultUnit) { }
        public PropagationDelayValue(double value, PropagationDelayUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public PropagationDelayUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public PropagationDelayValue ConvertTo(PropagationDelayUnit targetUnit) => (PropagationDelayValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public PropagationDelayValue Abs() => new PropagationDelayValue(Math.Abs(value), unit);

        public static implicit operator DimValue(PropagationDelayValue v) => v.ToDimValue();
        public static explicit operator PropagationDelayValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new PropagationDelayValue(v.Value, (PropagationDelayUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(PropagationDelayValue)}.");
        public static explicit operator double(PropagationDelayValue v) => v.value;
        public static explicit operator PropagationDelayValue(double v) => new PropagationDelayValue(v, DefaultUnit);
        public static PropagationDelayValue operator +(PropagationDelayValue a, PropagationDelayValue b) => (PropagationDelayValue)(a.ToDimValue() + b.ToDimValue());
        public static PropagationDelayValue operator -(PropagationDelayValue a, PropagationDelayValue b) => (PropagationDelayValue)(a.ToDimValue() - b.ToDimValue());
        public static PropagationDelayValue operator -(PropagationDelayValue a) => new PropagationDelayValue(-a.value, a.unit);
        public static PropagationDelayValue operator *(PropagationDelayValue a, double b) => new PropagationDelayValue(a.value * b, a.unit);
        public static PropagationDelayValue operator *(double a, PropagationDelayValue b) => new PropagationDelayValue(a * b.value, b.unit);
        public static PropagationDelayValue operator /(PropagationDelayValue a, double b) => new PropagationDelayValue(a.value / b, a.unit);
        public static double operator /(PropagationDelayValue a, PropagationDelayValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(PropagationDelayValue a, PropagationDelayValue b) => a.Equals(b);
        public static bool operator !=(PropagationDelayValue a, PropagationDelayValue b) => !a.Equals(b);
        public static bool operator <(PropagationDelayValue a, PropagationDelayValue b) => a.CompareTo(b) < 0;
        public static bool operator >(PropagationDelayValue a, PropagationDelayValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(PropagationDelayValue a, PropagationDelayValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(PropagationDelayValue a, PropagationDelayValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(PropagationDelayValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(PropagationDelayValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static PropagationDelayValue Parse(string text) => Parse(text, null);
        public static PropagationDelayValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(PropagationDelayValue)}.");
        public static bool TryParse(string text, out PropagationDelayValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, PropagationDelayUnit defaultUnit, out PropagationDelayValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, PropagationDelayUnit defaultUnit, out PropagationDelayValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (PropagationDelayValue)dim : default(PropagationDelayValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct ElectricCapacitancePerUnitLengthValue : IDimValue, IComparable, IComparable<ElectricCapacitancePerUnitLengthValue>, IEquatable<ElectricCapacitancePerUnitLengthValue>
    {
        public static readonly ElectricCapacitancePerUnitLengthUnit DefaultUnit = ElectricCapacitancePerUnitLengthUnit.FaradPerMeter;
        public static readonly ElectricCapacitancePerUnitLengthValue Zero = new ElectricCapacitancePerUnitLengthValue(0d, DefaultUnit);
        private readonly double value;
        private readonly ElectricCapacitancePerUnitLengthUnit unit;

        public ElectricCapacitancePerUnitLengthValue(double value) : this(value, DefaultUnit) { }
        public ElectricCapacitancePerUnitLengthValue(double value, ElectricCapacitancePerUnitLengthUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public ElectricCapacitancePerUnitLengthUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public ElectricCapacitancePerUnitLengthValue ConvertTo(ElectricCapacitancePerUnitLengthUnit targetUnit) => (ElectricCapacitancePerUnitLengthValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public ElectricCapacitancePerUnitLengthValue Abs() => new ElectricCapacitancePerUnitLengthValue(Math.Abs(value), unit);

        public static implicit operator DimValue(ElectricCapacitancePerUnitLengthValue v) => v.ToDimValue();
        public static explicit operator ElectricCapacitancePerUnitLengthValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new ElectricCapacitancePerUnitLengthValue(v.Value, (ElectricCapacitancePerUnitLengthUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(ElectricCapacitancePerUnitLengthValue)}.");
        public static explicit operator double(ElectricCapacitancePerUnitLengthValue v) => v.value;
        public static explicit operator ElectricCapacitancePerUnitLengthValue(double v) => new ElectricCapacitancePerUnitLengthValue(v, DefaultUnit);
        public static ElectricCapacitancePerUnitLengthValue operator +(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => (ElectricCapacitancePerUnitLengthValue)(a.ToDimValue() + b.ToDimValue());
        public static ElectricCapacitancePerUnitLengthValue operator -(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => (ElectricCapacitancePerUnitLengthValue)(a.ToDimValue() - b.ToDimValue());
        public static ElectricCapacitancePerUnitLengthValue operator -(ElectricCapacitancePerUnitLengthValue a) => new ElectricCapacitancePerUnitLengthValue(-a.value, a.unit);
        public static ElectricCapacitancePerUnitLengthValue operator *(ElectricCapacitancePerUnitLengthValue a, double b) => new ElectricCapacitancePerUnitLengthValue(a.value * b, a.unit);
        public static ElectricCapacitancePerUnitLengthValue operator *(double a, ElectricCapacitancePerUnitLengthValue b) => new ElectricCapacitancePerUnitLengthValue(a * b.value, b.unit);
        public static ElectricCapacitancePerUnitLengthValue operator /(ElectricCapacitancePerUnitLengthValue a, double b) => new ElectricCapacitancePerUnitLengthValue(a.value / b, a.unit);
        public static double operator /(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => a.Equals(b);
        public static bool operator !=(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => !a.Equals(b);
        public static bool operator <(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => a.CompareTo(b) < 0;
        public static bool operator >(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(ElectricCapacitancePerUnitLengthValue a, ElectricCapacitancePerUnitLengthValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(ElectricCapacitancePerUnitLengthValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(ElectricCapacitancePerUnitLengthValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static ElectricCapacitancePerUnitLengthValue Parse(string text) => Parse(text, null);
        public static ElectricCapacitancePerUnitLengthValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricCapacitancePerUnitLengthValue)}.");
        public static bool TryParse(string text, out ElectricCapacitancePerUnitLengthValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, ElectricCapacitancePerUnitLengthUnit defaultUnit, out ElectricCapacitancePerUnitLengthValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, ElectricCapacitancePerUnitLengthUnit defaultUnit, out ElectricCapacitancePerUnitLengthValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (ElectricCapacitancePerUnitLengthValue)dim : default(ElectricCapacitancePerUnitLengthValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct ElectricInductancePerUnitLengthValue : IDimValue, IComparable, IComparable<ElectricInductancePerUnitLengthValue>, IEquatable<ElectricInductancePerUnitLengthValue>
    {
        public static readonly ElectricInductancePerUnitLengthUnit DefaultUnit = ElectricInductancePerUnitLengthUnit.HenryPerMeter;
        public static readonly ElectricInductancePerUnitLengthValue Zero = new ElectricInductancePerUnitLengthValue(0d, DefaultUnit);
        private readonly double value;
        private readonly ElectricInductancePerUnitLengthUnit unit;

        public ElectricInductancePerUnitLengthValue(double value) : this(value, DefaultUnit) { }
        public ElectricInductancePerUnitLengthValue(double value, ElectricInductancePerUnitLengthUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public ElectricInductancePerUnitLengthUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public ElectricInductancePerUnitLengthValue ConvertTo(ElectricInductancePerUnitLengthUnit targetUnit) => (ElectricInductancePerUnitLengthValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public ElectricInductancePerUnitLengthValue Abs() => new ElectricInductancePerUnitLengthValue(Math.Abs(value), unit);

        public static implicit operator DimValue(ElectricInductancePerUnitLengthValue v) => v.ToDimValue();
        public static explicit operator ElectricInductancePerUnitLengthValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new ElectricInductancePerUnitLengthValue(v.Value, (ElectricInductancePerUnitLengthUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(ElectricInductancePerUnitLengthValue)}.");
        public static explicit operator double(ElectricInductancePerUnitLengthValue v) => v.value;
        public static explicit operator ElectricInductancePerUnitLengthValue(double v) => new ElectricInductancePerUnitLengthValue(v, DefaultUnit);
        public static ElectricInductancePerUnitLengthValue operator +(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => (ElectricInductancePerUnitLengthValue)(a.ToDimValue() + b.ToDimValue());
        public static ElectricInductancePerUnitLengthValue operator -(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => (ElectricInductancePerUnitLengthValue)(a.ToDimValue() - b.ToDimValue());
        public static ElectricInductancePerUnitLengthValue operator -(ElectricInductancePerUnitLengthValue a) => new ElectricInductancePerUnitLengthValue(-a.value, a.unit);
        public static ElectricInductancePerUnitLengthValue operator *(ElectricInductancePerUnitLengthValue a, double b) => new ElectricInductancePerUnitLengthValue(a.value * b, a.unit);
        public static ElectricInductancePerUnitLengthValue operator *(double a, ElectricInductancePerUnitLengthValue b) => new ElectricInductancePerUnitLengthValue(a * b.value, b.unit);
        public static ElectricInductancePerUnitLengthValue operator /(ElectricInductancePerUnitLengthValue a, double b) => new ElectricInductancePerUnitLengthValue(a.value / b, a.unit);
        public static double operator /(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => a.Equals(b);
        public static bool operator !=(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => !a.Equals(b);
        public static bool operator <(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => a.CompareTo(b) < 0;
        public static bool operator >(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(ElectricInductancePerUnitLengthValue a, ElectricInductancePerUnitLengthValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(ElectricInductancePerUnitLengthValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(ElectricInductancePerUnitLengthValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static ElectricInductancePerUnitLengthValue Parse(string text) => Parse(text, null);
        public static ElectricInductancePerUnitLengthValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricInductancePerUnitLengthValue)}.");
        public static bool TryParse(string text, out ElectricInductancePerUnitLengthValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, ElectricInductancePerUnitLengthUnit defaultUnit, out ElectricInductancePerUnitLengthValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, ElectricInductancePerUnitLengthUnit defaultUnit, out ElectricInductancePerUnitLengthValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (ElectricInductancePerUnitLengthValue)dim : default(ElectricInductancePerUnitLengthValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct ElectricalResistivityValue : IDimValue, IComparable, IComparable<ElectricalResistivityValue>, IEquatable<ElectricalResistivityValue>
    {
        public static readonly ElectricalResistivityUnit DefaultUnit = ElectricalResistivityUnit.OhmMeter;
        public static readonly ElectricalResistivityValue Zero = new ElectricalResistivityValue(0d, DefaultUnit);
        private readonly double value;
        private readonly ElectricalResistivityUnit unit;

        public ElectricalResistivityValue(double value) : this(value, DefaultUnit) { }
        public ElectricalResistivityValue(double value, ElectricalResistivityUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public ElectricalResistivityUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public ElectricalResistivityValue ConvertTo(ElectricalResistivityUnit targetUnit) => (ElectricalResistivityValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public ElectricalResistivityValue Abs() => new ElectricalResistivityValue(Math.Abs(value), unit);

        public static implicit operator DimValue(ElectricalResistivityValue v) => v.ToDimValue();
        public static explicit operator ElectricalResistivityValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new ElectricalResistivityValue(v.Value, (ElectricalResistivityUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(ElectricalResistivityValue)}.");
        public static explicit operator double(ElectricalResistivityValue v) => v.value;
        public static explicit operator ElectricalResistivityValue(double v) => new ElectricalResistivityValue(v, DefaultUnit);
        public static ElectricalResistivityValue operator +(ElectricalResistivityValue a, ElectricalResistivityValue b) => (ElectricalResistivityValue)(a.ToDimValue() + b.ToDimValue());
        public static ElectricalResistivityValue operator -(ElectricalResistivityValue a, ElectricalResistivityValue b) => (ElectricalResistivityValue)(a.ToDimValue() - b.ToDimValue());
        public static ElectricalResistivityValue operator -(ElectricalResistivityValue a) => new ElectricalResistivityValue(-a.value, a.unit);
        public static ElectricalResistivityValue operator *(ElectricalResistivityValue a, double b) => new ElectricalResistivityValue(a.value * b, a.unit);
        public static ElectricalResistivityValue operator *(double a, ElectricalResistivityValue b) => new ElectricalResistivityValue(a * b.value, b.unit);
        public static ElectricalResistivityValue operator /(ElectricalResistivityValue a, double b) => new ElectricalResistivityValue(a.value / b, a.unit);
        public static double operator /(ElectricalResistivityValue a, ElectricalResistivityValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(ElectricalResistivityValue a, ElectricalResistivityValue b) => a.Equals(b);
        public static bool operator !=(ElectricalResistivityValue a, ElectricalResistivityValue b) => !a.Equals(b);
        public static bool operator <(ElectricalResistivityValue a, ElectricalResistivityValue b) => a.CompareTo(b) < 0;
        public static bool operator >(ElectricalResistivityValue a, ElectricalResistivityValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(ElectricalResistivityValue a, ElectricalResistivityValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(ElectricalResistivityValue a, ElectricalResistivityValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(ElectricalResistivityValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(ElectricalResistivityValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static ElectricalResistivityValue Parse(string text) => Parse(text, null);
        public static ElectricalResistivityValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(ElectricalResistivityValue)}.");
        public static bool TryParse(string text, out ElectricalResistivityValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, ElectricalResistivityUnit defaultUnit, out ElectricalResistivityValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, ElectricalResistivityUnit defaultUnit, out ElectricalResistivityValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (ElectricalResistivityValue)dim : default(ElectricalResistivityValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    [Serializable]
    public partial struct DielectricStrengthValue : IDimValue, IComparable, IComparable<DielectricStrengthValue>, IEquatable<DielectricStrengthValue>
    {
        public static readonly DielectricStrengthUnit DefaultUnit = DielectricStrengthUnit.VoltsPerMeter;
        public static readonly DielectricStrengthValue Zero = new DielectricStrengthValue(0d, DefaultUnit);
        private readonly double value;
        private readonly DielectricStrengthUnit unit;

        public DielectricStrengthValue(double value) : this(value, DefaultUnit) { }
        public DielectricStrengthValue(double value, DielectricStrengthUnit unit) { this.value = value; this.unit = unit; }

        public double Value => value;
        public DielectricStrengthUnit Unit => unit;
        public DimUnitId DimUnitId => unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(value, unit);
        public DielectricStrengthValue ConvertTo(DielectricStrengthUnit targetUnit) => (DielectricStrengthValue)ToDimValue().ConvertTo(targetUnit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public DielectricStrengthValue Abs() => new DielectricStrengthValue(Math.Abs(value), unit);

        public static implicit operator DimValue(DielectricStrengthValue v) => v.ToDimValue();
        public static explicit operator DielectricStrengthValue(DimValue v) => v.DimUnitId.Dimension == ((DimUnitId)DefaultUnit).Dimension
            ? new DielectricStrengthValue(v.Value, (DielectricStrengthUnit)v.DimUnitId.UnitId) : throw new InvalidCastException($"A {v.DimUnitId.Dimension} value is not a {nameof(DielectricStrengthValue)}.");
        public static explicit operator double(DielectricStrengthValue v) => v.value;
        public static explicit operator DielectricStrengthValue(double v) => new DielectricStrengthValue(v, DefaultUnit);
        public static DielectricStrengthValue operator +(DielectricStrengthValue a, DielectricStrengthValue b) => (DielectricStrengthValue)(a.ToDimValue() + b.ToDimValue());
        public static DielectricStrengthValue operator -(DielectricStrengthValue a, DielectricStrengthValue b) => (DielectricStrengthValue)(a.ToDimValue() - b.ToDimValue());
        public static DielectricStrengthValue operator -(DielectricStrengthValue a) => new DielectricStrengthValue(-a.value, a.unit);
        public static DielectricStrengthValue operator *(DielectricStrengthValue a, double b) => new DielectricStrengthValue(a.value * b, a.unit);
        public static DielectricStrengthValue operator *(double a, DielectricStrengthValue b) => new DielectricStrengthValue(a * b.value, b.unit);
        public static DielectricStrengthValue operator /(DielectricStrengthValue a, double b) => new DielectricStrengthValue(a.value / b, a.unit);
        public static double operator /(DielectricStrengthValue a, DielectricStrengthValue b) => a.ToDimValue() / b.ToDimValue();
        public static bool operator ==(DielectricStrengthValue a, DielectricStrengthValue b) => a.Equals(b);
        public static bool operator !=(DielectricStrengthValue a, DielectricStrengthValue b) => !a.Equals(b);
        public static bool operator <(DielectricStrengthValue a, DielectricStrengthValue b) => a.CompareTo(b) < 0;
        public static bool operator >(DielectricStrengthValue a, DielectricStrengthValue b) => a.CompareTo(b) > 0;
        public static bool operator <=(DielectricStrengthValue a, DielectricStrengthValue b) => a.CompareTo(b) <= 0;
        public static bool operator >=(DielectricStrengthValue a, DielectricStrengthValue b) => a.CompareTo(b) >= 0;

        public int CompareTo(DielectricStrengthValue other) => ToDimValue().CompareTo(other.ToDimValue());
        public int CompareTo(object obj) => ToDimValue().CompareTo(obj);
        public bool Equals(DielectricStrengthValue other) => ToDimValue().Equals(other.ToDimValue());
        public override bool Equals(object obj) => obj is IDimValue other && ToDimValue().Equals(other.ToDimValue());
        public override int GetHashCode() => ToDimValue().GetHashCode();

        public static DielectricStrengthValue Parse(string text) => Parse(text, null);
        public static DielectricStrengthValue Parse(string text, IFormatProvider formatProvider) =>
            TryParse(text, formatProvider, DefaultUnit, out var result) ? result : throw new FormatException($"'{text}' is not a valid {nameof(DielectricStrengthValue)}.");
        public static bool TryParse(string text, out DielectricStrengthValue result) => TryParse(text, null, DefaultUnit, out result);
        public static bool TryParse(string text, DielectricStrengthUnit defaultUnit, out DielectricStrengthValue result) => TryParse(text, null, defaultUnit, out result);
        public static bool TryParse(string text, IFormatProvider formatProvider, DielectricStrengthUnit defaultUnit, out DielectricStrengthValue result)
        {
            var ok = DimValue.TryParse(text, formatProvider, null, ((DimUnitId)defaultUnit).Dimension, defaultUnit, out var dim);
            result = ok ? (DielectricStrengthValue)dim : default(DielectricStrengthValue);
            return ok;
        }

        public override string ToString() => ToDimValue().ToString();
        public string ToString(IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider = null, IDimPreferences formatPreferences = null, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    /// <summary>A value fixed to one unit; it converts to and from <see cref="LengthValue"/>.</summary>
    [Serializable]
    public struct LengthMicrometreValue : IDimValue
    {
        public static readonly LengthUnit DefaultUnit = LengthUnit.MicroMeter;
        public static readonly LengthMicrometreValue Zero = new LengthMicrometreValue(0d, DefaultUnit);

        public LengthMicrometreValue(double value, LengthUnit unit) { Value = value; Unit = unit; }

        public double Value { get; }
        public LengthUnit Unit { get; }
        public DimUnitId DimUnitId => Unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(Value, Unit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public static implicit operator DimValue(LengthMicrometreValue v) => v.ToDimValue();
        public static explicit operator LengthMicrometreValue(LengthValue v) => new LengthMicrometreValue(v.Value, v.Unit);
        public static explicit operator LengthValue(LengthMicrometreValue v) => new LengthValue(v.Value, v.Unit);
        public override string ToString() => ToDimValue().ToString();
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider, IDimPreferences formatPreferences, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    /// <summary>A value fixed to one unit; it converts to and from <see cref="LengthValue"/>.</summary>
    [Serializable]
    public struct LengthInchValue : IDimValue
    {
        public static readonly LengthUnit DefaultUnit = LengthUnit.Inch;
        public static readonly LengthInchValue Zero = new LengthInchValue(0d, DefaultUnit);

        public LengthInchValue(double value, LengthUnit unit) { Value = value; Unit = unit; }

        public double Value { get; }
        public LengthUnit Unit { get; }
        public DimUnitId DimUnitId => Unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(Value, Unit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public static implicit operator DimValue(LengthInchValue v) => v.ToDimValue();
        public static explicit operator LengthInchValue(LengthValue v) => new LengthInchValue(v.Value, v.Unit);
        public static explicit operator LengthValue(LengthInchValue v) => new LengthValue(v.Value, v.Unit);
        public override string ToString() => ToDimValue().ToString();
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider, IDimPreferences formatPreferences, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    /// <summary>A value fixed to one unit; it converts to and from <see cref="MassValue"/>.</summary>
    [Serializable]
    public partial struct MassOunceValue : IDimValue
    {
        public static readonly MassUnit DefaultUnit = MassUnit.Ounce;
        public static readonly MassOunceValue Zero = new MassOunceValue(0d, DefaultUnit);

        public MassOunceValue(double value, MassUnit unit) { Value = value; Unit = unit; }

        public double Value { get; }
        public MassUnit Unit { get; }
        public DimUnitId DimUnitId => Unit;
        public IDimUnit DimUnit => DimUnitRepository.Units[DimUnitId];
        public DimValue ToDimValue() => new DimValue(Value, Unit);
        public DimValue ConvertTo(DimUnitId unitId) => ToDimValue().ConvertTo(unitId);
        public static implicit operator DimValue(MassOunceValue v) => v.ToDimValue();
        public static explicit operator MassOunceValue(MassValue v) => new MassOunceValue(v.Value, v.Unit);
        public static explicit operator MassValue(MassOunceValue v) => new MassValue(v.Value, v.Unit);
        public override string ToString() => ToDimValue().ToString();
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToDimValue().ToString(formatProvider);
        public string ToString(IFormatProvider formatProvider, IDimPreferences formatPreferences, bool applyPrecision = true) =>
            ToDimValue().ToString(formatProvider, formatPreferences, applyPrecision);
        public string ToInvariantAsIsString() => ToDimValue().ToInvariantAsIsString();
    }

    public partial struct RelativeValue
    {
        public static explicit operator RelativeValue(RelativePercentValue v) => new RelativeValue(v.Value, v.Unit);
        public static explicit operator RelativePercentValue(RelativeValue v) => new RelativePercentValue(v.Value, v.Unit);
    }
}
