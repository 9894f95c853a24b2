using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Registers;

/// <summary>
/// Represents a field in a <see cref="FieldsInstance"/> in an <see cref="AssembledRegister"/>.
/// </summary>
internal abstract class FieldBase : IAssemblyMember
{
    public string Name { get; }
    /// <summary>
    /// Replaced after assembly when an instance overrides this field's options.
    /// </summary>
    public FieldOptions Options { get; internal set; }

    protected abstract uint Length { get; }

    public int LineNo { get; init; }

    /// <summary>
    /// A field has a single fixed length, so both bounds are equal.
    /// </summary>
    public uint MinLength => Length;

    public uint MaxLength => Length;

    protected FieldBase(string name) => Name = name;
}
