using System;
using System.Collections.Generic;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>A record element declared within the block enclosed by
    /// brackets that follow a BSDL <c>USE</c> statement.</summary>
    internal abstract record RegisterElement(int LineNo)
    {
        /// <summary>A <c>USE</c> field statement, optionally followed by an
        /// attribute that is associated with said field.</summary>
        public record Field(string Name, uint DefinedLength, int LineNo) : RegisterElement(LineNo)
        {
            public FieldOptions Options { get; init; } = FieldOptions.Null;
        }

        /// <summary>A <c>NAME</c> instance statement, giving a name to a
        /// contained instance that is of register or segment.</summary>
        public record Instance
            (string Name, IntegerRange? Range, string RegOrSegName, int LineNo)
            : RegisterElement(LineNo)
        {
            public MELMELIA.Bsdl.Registers.OptionsCollection AllOptions { get; init; }
                = MELMELIA.Bsdl.Registers.OptionsCollection.Empty;

            public RegisterElement.Instance AppendOptions(IEnumerable<FieldOptions> options)
            {
                // A copy is returned and this instance is left unchanged, so any holder of the
                // original keeps its options.
                var clone = this with { AllOptions = this.AllOptions.Append(options) };
                return clone;
            }

            /// <summary>
            /// Overrides the generated record text to show only name and target; value equality
            /// still compares all members.
            /// </summary>
            public override string ToString() => $"{Name} -> {RegOrSegName}";
        }

        /// <summary>
        /// A null Index means the reference was given no index.
        /// </summary>
        public record InstanceRef(string Name, int? Index, int LineNo) : RegisterElement(LineNo);

        /// <summary>A <c>USING</c> declaration.</summary>
        public record UsingStatement(string Prefix, int LineNo) : RegisterElement(LineNo);
    }
}
