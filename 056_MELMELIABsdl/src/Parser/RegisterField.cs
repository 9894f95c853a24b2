using System;
using System.Collections.Generic;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>A field declared within a call to a register gen statement.
    /// </summary>
    /// <seealso cref="Registers.RegisterField"/>
    internal record RegisterField(string Name, uint Length, IReadOnlyList<IntegerRange> Bits, FieldOptions Options, int LineNo = 0)
    {
        /// <summary>
        /// Shorthand for a field with no bit ranges, null options and line number zero.
        /// </summary>
        public RegisterField(string name, uint length) 
            : this(name, length, Array.Empty<IntegerRange>(), FieldOptions.Null)
        {
        }
    }
}
