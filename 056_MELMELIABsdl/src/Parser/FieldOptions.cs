/*
 * Holds the options parsed for one field: capability flags, up to three association names and an
 * ordered list of typed value assignments, plus the line they came from. Each Create overload
 * builds an object that carries a single facet. Operator + folds these partial objects into one,
 * so a field's full option set is the sum of the pieces parsed for it. The Capture, Default, Safe
 * and Reset properties then read back the first assignment of each kind. Equality compares content
 * but leaves out Field and LineNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;

namespace MELMELIA.Bsdl.Parser
{
    internal record FieldOptions(
        CellCapabilities Capabilities = CellCapabilities.Default,
        string? DomainAssociation = null,
        string? DomainExternalAssociation = null,
        string? SegmentAssociation = null
    )
    {
        /// <summary>
        /// Empty options with LineNo 0. Because + treats a zero line number as unset, adding this
        /// to another object keeps the other operand's line.
        /// </summary>
        public static FieldOptions Null { get; } = new();

        public readonly record struct ValueAssignment(ValueAssignmentType Type, FieldAssignmentValue Value);

        /// <summary>
        /// Shared empty list used as the default, so options without assignments don't each
        /// allocate an array and AssignmentValues is never null unless it is set to null.
        /// </summary>
        private static readonly IReadOnlyList<ValueAssignment> EmptyAssignments = Array.Empty<ValueAssignment>();

        public FieldIdent Field { get; init; }
        public IReadOnlyCollection<ValueAssignment> AssignmentValues { get; init; } = EmptyAssignments;

        public int LineNo { get; init; }

        /// <summary>
        /// Each accessor returns the first assignment of its kind. If none is present, it gives
        /// back the default FieldAssignmentValue rather than throwing.
        /// </summary>
        public FieldAssignmentValue CaptureValue => GetValue(ValueAssignmentType.Captures);
        public FieldAssignmentValue DefaultValue => GetValue(ValueAssignmentType.Default);
        public FieldAssignmentValue SafeValue => GetValue(ValueAssignmentType.Safe);
        public FieldAssignmentValue ResetValue => GetValue(ValueAssignmentType.ResetVal);

        public static FieldOptions Create(CellCapabilities capabilities, int lineNo) =>
            new()
            {
                Capabilities = capabilities,
                LineNo = lineNo,
            };

        /// <summary>
        /// Sets exactly one of the three association names, chosen by the kind given. Any other
        /// AssociationType value raises BsdlParseException.
        /// </summary>
        public static FieldOptions Create(AssociationType assignmentType, string name, int lineNo) =>
            assignmentType switch
            {
                AssociationType.Domain => new() { DomainAssociation = name, LineNo = lineNo },
                AssociationType.DomainExternal => new() { DomainExternalAssociation = name, LineNo = lineNo },
                AssociationType.Segment => new() { SegmentAssociation = name, LineNo = lineNo },
                _ => throw new BsdlParseException($"Invalid type: {assignmentType}", nameof(assignmentType))
            };

        /// <summary>
        /// Wraps the single assignment in a one-element array so the + operator can later
        /// concatenate it with others.
        /// </summary>
        public static FieldOptions Create(ValueAssignmentType assignmentType, FieldAssignmentValue value, int lineNo) =>
            new()
            {
                AssignmentValues = new[] {
                    new ValueAssignment(assignmentType, value),
                },
                LineNo = lineNo,
            };

        /// <summary>
        /// Merges two partial option sets. Capability flags are OR-ed. Each association takes the
        /// left operand's name when it is non-null and the right one's otherwise. Assignment lists
        /// are joined left then right, so the left operand's values win in GetValue.
        /// </summary>
        public static FieldOptions operator +(FieldOptions a, FieldOptions b)
        {
            // Zero means no line was recorded, so that side is skipped; otherwise the earlier line
            // is kept. For example, 0 and 12 give 12, while 7 and 12 give 7.
            int CombineLineNos()
            {
                if (a.LineNo == 0)
                    return b.LineNo;
                if (b.LineNo == 0)
                    return a.LineNo;
                return Math.Min(a.LineNo, b.LineNo);
            }

            return new()
            {
                Capabilities = a.Capabilities | b.Capabilities,
                DomainAssociation = a.DomainAssociation ?? b.DomainAssociation,
                DomainExternalAssociation = a.DomainExternalAssociation ?? b.DomainExternalAssociation,
                SegmentAssociation = a.SegmentAssociation ?? b.SegmentAssociation,
                AssignmentValues = a.AssignmentValues.Concat(b.AssignmentValues).ToArray(),
                LineNo = CombineLineNos(),
            };
        }

        /// <summary>
        /// Searches in list order, so when a kind appears more than once the earliest assignment
        /// wins. With no match, FirstOrDefault yields a default ValueAssignment whose Value is
        /// default.
        /// </summary>
        private FieldAssignmentValue GetValue(ValueAssignmentType type) =>
            AssignmentValues.FirstOrDefault(x => x.Type == type).Value;

        /// <summary>
        /// Compares content only. Field and LineNo are ignored, so identical options parsed on
        /// different lines are equal. Assignments must match in the same order.
        /// </summary>
        public virtual bool Equals(FieldOptions? other)
        {
            if (other == null)
                return false;
            if (Capabilities != other.Capabilities)
                return false;
            if (DomainAssociation != other.DomainAssociation)
                return false;
            if (DomainExternalAssociation != other.DomainExternalAssociation)
                return false;
            if (SegmentAssociation != other.SegmentAssociation)
                return false;
            if (!AssignmentValues.SequenceEqual(other.AssignmentValues))
                return false;
            return true;
        }

        /// <summary>
        /// Hashes only the capability flags and the association names. Objects that are equal under
        /// Equals share these values, so the hash stays consistent even though assignments are left
        /// out.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(Capabilities, DomainAssociation, DomainExternalAssociation, SegmentAssociation);

        /// <summary>
        /// Builds the record-style text "FieldOptions { ... }", with PrintMembers supplying the
        /// member list. Its true result adds the space before the closing brace.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new();
            builder.Append("FieldOptions");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }
        /// <summary>
        /// Lists every property, including the four derived values. Each of those rescans
        /// AssignmentValues through GetValue.
        /// </summary>
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Capabilities = ");
            builder.Append(Capabilities.ToString());
            builder.Append(", DomainAssociation = ");
            builder.Append((object?)DomainAssociation);
            builder.Append(", DomainExternalAssociation = ");
            builder.Append((object?)DomainExternalAssociation);
            builder.Append(", SegmentAssociation = ");
            builder.Append((object?)SegmentAssociation);
            builder.Append(", Field = ");
            builder.Append((object?)Field);
            builder.Append(", AssignmentValues = ");
            builder.Append(AssignmentValues);
            builder.Append(", LineNo = ");
            builder.Append(LineNo.ToString());
            builder.Append(", CaptureValue = ");
            builder.Append(CaptureValue);
            builder.Append(", DefaultValue = ");
            builder.Append(DefaultValue);
            builder.Append(", SafeValue = ");
            builder.Append(SafeValue);
            builder.Append(", ResetValue = ");
            builder.Append(ResetValue);
            return true;
        }
    }
}
