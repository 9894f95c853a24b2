/*
 * Instantiates a register field set with a fixed length taken from the set, and builds its own
 * Field objects from the set's parsed fields.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Registers;

internal class FieldsInstance : InstanceBase
{
    private readonly uint m_length;
    private readonly List<Field> m_fields;

    public string FieldName { get; }
    public IReadOnlyList<Field> Fields => m_fields;

    public new FieldOptions Options => FieldOptions.Default;

    public override uint MinLength => m_length;

    public override uint MaxLength => m_length;

    public FieldsInstance(RegisterElement.Instance instance, string instanceName, RegisterFieldSet segment)
        : base(instance, instanceName)
    {
        m_length = segment.Length;
        // Each instance gets new Field objects, so options merged into one instance's fields later
        // leave other instances of the same set unchanged.
        m_fields = segment.Fields.Select(f => new Field(f)).ToList();
        FieldName = instance.RegOrSegName;
    }

    public override string ToString() => $"{InstanceName}->{FieldName}";
}
