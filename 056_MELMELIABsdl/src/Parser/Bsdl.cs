/*
 * Represents JTAG instructions as either a known NCInstruction or a free-form name typed CLASSIFY,
 * compared by type and case-insensitive name so they can key sets and dictionaries; also folds
 * FieldOptions sequences into one value.
 */
namespace MELMELIA.Bsdl.Parser
{
    using System;
    using System.Collections.Generic;
    using MELMELIA.NetClasses;

    internal static class FieldOptionsExtensions
    {
        public static FieldOptions Combine(this IEnumerable<FieldOptions> optionsList)
        {
            // An empty sequence yields FieldOptions.Null; otherwise items are added in order with
            // +=.
            FieldOptions result = FieldOptions.Null;
            foreach (var o in optionsList)
            {
                result += o;
            }

            return result;
        }
    }

    internal class JtagInstruction : IEquatable<JtagInstruction>
    {
        public NCInstruction Type { get; }

        public string Name { get; }

        public JtagInstruction(NCInstruction type)
        {
            Type = type;
            Name = type.ToString();
        }

        public JtagInstruction(string name)
        {
            Type = NCInstruction.CLASSIFY;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }

        public bool Equals(JtagInstruction other)
        {
            if (other == null)
                return false;

            // "idcode" and "IDCODE" built from strings are equal, but an enum-built instance
            // equals a string-built one only if its type is CLASSIFY.
            return (Type == other.Type &&
                    String.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase));
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as JtagInstruction);
        }

        public override int GetHashCode()
        {
            // Hashing only the name, ignoring case, stays consistent with Equals, since equal
            // instances have names that match ignoring case.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        /// <summary>
        /// Sixteen ISC instruction names in one static array shared by all callers.
        /// </summary>
        public static IReadOnlyList<string> Instructions1532 { get; } =
            new[]
            {
                "ISC_ENABLE",
                "ISC_DISABLE",
                "ISC_PROGRAM",
                "ISC_NOOP",
                "ISC_READ",
                "ISC_ERASE",
                "ISC_PROGRAM_USERCODE",
                "ISC_DISCHARGE",
                "ISC_PROGRAM_DONE",
                "ISC_ERASE_DONE",
                "ISC_PROGRAM_SECURITY",
                "ISC_READ_INFO",
                "ISC_DATA_SHIFT",
                "ISC_SETUP",
                "ISC_ADDRESS_SHIFT",
                "ISC_INCREMENT",
            };
    }
}
