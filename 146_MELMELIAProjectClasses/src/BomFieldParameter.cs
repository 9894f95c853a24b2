/*
 * Pairs a BOM field with a text value and gives the pair value equality. Two instances with equal
 * fields and identical value strings compare equal and hash alike.
 */
using System;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    public class BomFieldParameter : IEquatable<BomFieldParameter>
    {
        public BomField Field { get; set; }
        public string Value { get; set; }

        public BomFieldParameter() : this(BomField.None, "") {}
        public BomFieldParameter(BomFieldParameter parameter)
        {
            // Throws when the source is null or its field is null, so a copy never starts with a
            // null field.
            if (parameter?.Field == null) throw new ArgumentNullException(nameof(parameter));

            Field = parameter.Field;
            Value = parameter.Value;
        }
        public BomFieldParameter(BomField field, string value)
        {
            Field = field ?? throw new ArgumentNullException(nameof(field));
            // A null value is stored as an empty string, so Value is not null after this
            // constructor.
            Value = value ?? "";
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Field, Value);
        }

        public override bool Equals(object other)
        {
            return Equals(other as BomFieldParameter);
        }

        public bool Equals(BomFieldParameter other)
        {
            if (other is null) return false;
            
            if (!Field.Equals(other.Field)) return false;
            // String == is ordinal and case-sensitive, so "R1" and "r1" are different values.
            if (Value != other.Value) return false;

            return true;
        }

        public override string ToString() => $"{Field}: {Value}";
    }
}
