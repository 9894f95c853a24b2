/*
 * Classifies BOM parts: three reference patterns pick out resistors, capacitors and resistor packs
 * by designator, and a replaceable delegate decides from a part's reference and field data whether
 * it is unfitted. BomDetails reads these members when it is built. Missing constructor arguments
 * fall back to the same defaults that Default uses, and equality compares all four members.
 */
namespace MELMELIA.NetClasses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class BomDeviceFilters : IEquatable<BomDeviceFilters>
    {
        public delegate bool UnfittedDeviceIdentifier(string reference, IEnumerable<BomFieldData> bomData);

        /// <summary>
        /// Builds a new instance on each read.
        /// </summary>
        public static BomDeviceFilters Default
        {
            get
            {
                return new BomDeviceFilters(
                    "^R[0-9]+",
                    "^C[0-9]+",
                    "^R[NP][0-9]+");
            }
        }

        public string ResistorRefRegex { get; }

        public string CapacitorRefRegex { get; }

        public string ResistorPackRefRegex { get; }

        public UnfittedDeviceIdentifier IsUnfitted { get; }

        public BomDeviceFilters(string resistorRefRegex = "^R[0-9]+", string capacitorRefRegex = "^C[0-9]+", string resistorPackRefRegex = "^R[NP][0-9]+", UnfittedDeviceIdentifier isUnfitted = null)
        {
            this.ResistorRefRegex = resistorRefRegex ?? "^R[0-9]+";
            this.CapacitorRefRegex = capacitorRefRegex ?? "^C[0-9]+";
            this.ResistorPackRefRegex = resistorPackRefRegex ?? "^R[NP][0-9]+";
            this.IsUnfitted = isUnfitted ?? DefaultUnfitted;
        }

        public bool Equals(BomDeviceFilters other)
        {
            if (other == null)
            {
                return false;
            }

            // Delegates are equal only when they refer to the same method and target, so filters
            // built with two separate lambdas compare unequal.
            return this.ResistorRefRegex == other.ResistorRefRegex
                   && this.ResistorPackRefRegex == other.ResistorPackRefRegex
                   && this.CapacitorRefRegex == other.CapacitorRefRegex
                   && this.IsUnfitted.Equals(other.IsUnfitted);
        }

        public override bool Equals(object obj) => this.Equals(obj as BomDeviceFilters);

        public override int GetHashCode() => HashCode.Combine(this.ResistorRefRegex, this.ResistorPackRefRegex, this.CapacitorRefRegex, this.IsUnfitted);

        /// <summary>
        /// Ignores the reference and flags the part when any field's text matches the pattern for
        /// that field, ignoring case. For Value, "NF" and "DNF" match, while "10nF" doesn't,
        /// because the optional first character can't be a digit.
        /// </summary>
        private static bool DefaultUnfitted(string deviceRef, IEnumerable<BomFieldData> data)
        {
            return data.Any(
                d =>
                    FieldMatchesPattern(d, BomField.Value, "^[^0-9]?N(F|M|P|I|S)|^Not") ||
                       FieldMatchesPattern(d, BomField.Description, "^[^0-9]?N(F|M|P|I|S)|^Unused|^None|Do\\sNot\\sUse") ||
                       FieldMatchesPattern(d, BomField.Unfitted, "^NF|[^0-9]NF|DN[ISP]|Not|True|Open|Unused|Omit"));
        }

        /// <summary>
        /// Field equality compares both data type and name, so a Value-typed field with a custom
        /// name is not checked against these patterns.
        /// </summary>
        internal static bool FieldMatchesPattern(BomFieldData bomData, BomField field, string pattern)
                    => bomData.Field.Equals(field) && Regex.IsMatch(bomData.Value, pattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
    }
}
