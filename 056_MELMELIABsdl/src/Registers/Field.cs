using System.Collections.Generic;
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Registers;

/// <summary>
/// Represents the defintion of a single field in a BSDL register fields statement.
/// </summary>
internal class Field : FieldBase
{
    /// <summary>
    /// Bit ranges taken unchanged from the fields statement; may be null.
    /// </summary>
    public IReadOnlyList<IntegerRange>? Bits;

    /// <summary>
    /// Minimum and maximum lengths both come from this one fixed length.
    /// </summary>
    protected override uint Length { get; }

    /// <summary>
    /// Constructor from a <see cref="RegisterField"/> parsed from a <code>fields</code> statement.
    /// </summary>
    /// <param name="field">The <see cref="RegisterField"/> to create this field from.</param>
    public Field(RegisterField field)
        : base(field.Name)
    {
        (Length, Bits, Options, LineNo) = (field.Length, field.Bits, field.Options, field.LineNo);
    }

    public override string ToString() => $"{Name} [{Length}]";
}
