/*
 * Pairs a display text with an attention level and an optional comment; sorting uses only the
 * level, while equality and hashing use all three.
 */
using System;

namespace Melnotro.SupplyChain.Views.Dto.SupplierParts {
    public class SupplierLinkAttentionedValue : IComparable<SupplierLinkAttentionedValue> {
        /// <summary>
        /// A valid value gets Good attention and an invalid one gets High, with no comment.
        /// </summary>
        public SupplierLinkAttentionedValue(string valueText, bool isValueValid) :
            this(valueText, isValueValid ? SupplierLinkAttentionLevel.Good : SupplierLinkAttentionLevel.High) {}

        public SupplierLinkAttentionedValue(string valueText, SupplierLinkAttentionLevel attentionLevel, string comment = null) {
            AttentionLevel = attentionLevel;
            Comment = comment;
            ValueText = valueText;
        }

        /// <summary>
        /// Built as invalid, so it shows "-" at High attention; one shared instance whose settable
        /// properties change for every holder.
        /// </summary>
        public static readonly SupplierLinkAttentionedValue Empty = new SupplierLinkAttentionedValue("-", false);

        public string ValueText { get; set; }
        public SupplierLinkAttentionLevel AttentionLevel { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Orders by the enum's underlying values only, so values with different text can compare
        /// as zero.
        /// </summary>
        public int CompareTo(SupplierLinkAttentionedValue other) {
            return AttentionLevel.CompareTo(other.AttentionLevel);
        }

        public override string ToString() {
            return ValueText;
        }

        public bool Equals(SupplierLinkAttentionedValue other) {
            return other != null && string.Equals(ValueText, other.ValueText) && AttentionLevel == other.AttentionLevel &&
                   string.Equals(Comment, other.Comment);
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type check keeps subclass instances from ever equaling base instances.
            if (obj.GetType() != GetType()) return false;
            return Equals((SupplierLinkAttentionedValue) obj);
        }

        public override int GetHashCode() {
            // Overflow from the 397 multiplications wraps silently here; null text or comment
            // contributes zero.
            unchecked {
                return ((ValueText != null ? ValueText.GetHashCode() : 0) * 397 ^ (int) AttentionLevel) * 397 ^
                       (Comment != null ? Comment.GetHashCode() : 0);
            }
        }
    }
}
