/*
 * Models the right-hand side of a field assignment as a closed set of kinds: a pattern, a
 * group-qualified mnemonic, or the shared Star and Minus instances. Each kind compares equal only
 * to its own kind, and ToString gives its text form: the pattern text, Group.Id, * or -.
 */
using System;

namespace MELMELIA.Bsdl.Parser
{
    internal abstract class FieldAssignmentValue : IEquatable<FieldAssignmentValue>
    {
        public static FieldAssignmentValue Star { get; } = new StarValue();

        public static FieldAssignmentValue Minus { get; } = new MinusValue();

        /// <summary>
        /// The private constructor lets only the nested classes derive, so no other kinds can be
        /// added outside this type.
        /// </summary>
        private FieldAssignmentValue() { }

        public abstract bool Equals(FieldAssignmentValue other);
        public abstract override bool Equals(object obj);
        public abstract override int GetHashCode();

        public sealed class Pattern : FieldAssignmentValue, IEquatable<Pattern>
        {
            public MELMELIA.Bsdl.Parser.Pattern Value { get; }

            public Pattern(MELMELIA.Bsdl.Parser.Pattern pattern) => Value = pattern;

            public bool Equals(Pattern other)
            {
                if (other is null) return false;
                return this.Value.Equals(other.Value);
            }

            /// <summary>
            /// Any other kind, or null, casts to null and so compares unequal.
            /// </summary>
            public override bool Equals(FieldAssignmentValue other) => Equals(other as Pattern);

            public override bool Equals(object obj) => Equals(obj as Pattern);

            public override int GetHashCode() => Value.GetHashCode();

            public override string ToString() => Value.ToString();
        }

        public sealed class Mnemonic : FieldAssignmentValue, IEquatable<Mnemonic>
        {
            public string GroupName { get; }

            public string Id { get; }

            public int LineNo { get; }

            public Mnemonic(string group, string id, int lineNo)
            {
                (GroupName, Id, LineNo) = (group, id, lineNo);
            }

            public bool Equals(Mnemonic other)
            {
                if (other is null)
                    return false;

                // LineNo is left out of both equality and hashing, so the same mnemonic at two
                // source lines compares equal.
                return this.GroupName == other.GroupName && this.Id == other.Id;
            }

            public override bool Equals(FieldAssignmentValue other) => Equals(other as Mnemonic);

            public override bool Equals(object obj) => Equals(obj as Mnemonic);

            public override int GetHashCode() => HashCode.Combine(GroupName, Id);

            public override string ToString() => $"{GroupName}.{Id}";
        }

        private sealed class StarValue : FieldAssignmentValue
        {
            /// <summary>
            /// Equality goes by kind, so any StarValue equals another; the fixed hash codes 1 and 2
            /// keep Star and Minus consistent with Equals.
            /// </summary>
            public override bool Equals(FieldAssignmentValue other) => other is StarValue;
            public override bool Equals(object obj) => Equals(obj as StarValue);
            public override int GetHashCode() => 1;
            public override string ToString() => "*";
        }

        private sealed class MinusValue : FieldAssignmentValue
        {
            public override bool Equals(FieldAssignmentValue other) => other is MinusValue;
            public override bool Equals(object obj) => Equals(obj as MinusValue);
            public override int GetHashCode() => 2;
            public override string ToString() => "-";
        }
    }
}
