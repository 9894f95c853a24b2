using System;
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    /// <summary>One BOM field of a component and its text. The default value has no field and a null value.</summary>
    public struct BomFieldData : IEquatable<BomFieldData>
    {
        /// <summary>Compares by field name only (case-insensitive, as BOM field names are looked up).</summary>
        public static IEqualityComparer<BomFieldData> EqualsByFieldName { get; } = new FieldNameComparer();

        public BomFieldData(BomField field, string value)
        {
            Field = field;
            Value = value;
        }

        public BomField Field { get; }

        public string Value { get; }

        public bool Equals(BomFieldData other) => Equals(Field, other.Field) && Value == other.Value;

        public override bool Equals(object obj) => obj is BomFieldData other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Field, Value);

        public override string ToString() => $"{Field?.Name}={Value}";

        private sealed class FieldNameComparer : IEqualityComparer<BomFieldData>
        {
            public bool Equals(BomFieldData x, BomFieldData y) =>
                string.Equals(x.Field?.Name, y.Field?.Name, StringComparison.OrdinalIgnoreCase);

            public int GetHashCode(BomFieldData obj) =>
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Field?.Name ?? "");
        }
    }
}
