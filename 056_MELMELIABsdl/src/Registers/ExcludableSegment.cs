using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;

namespace MELMELIA.Bsdl.Registers;

/// <summary>
/// Represents an excludable segment reachable from a select scan path.
/// </summary>
internal class ExcludableSegment : IAssemblyMember
{
    /// <summary>
    /// The unique name for this excludable segment. All excludable segment must be associated with a unique set of the
    /// SEGSEL/SIGSEL, SEGSTART, and SEGMUX fields.
    /// </summary>
    public string Name { get; }

    public IReadOnlyList<IAssemblyMember> Members { get; }

    public IEnumerable<IAssemblyMember> AllMembers => this.EnumerateAllMembers();

    /// <summary>
    /// Represents the SEGSEL or SIGSEL field associated with this excludable segment.
    /// </summary>
    public required FieldsInstanceRef Select { get; init; }

    /// <summary>
    /// Represents the SEGSTART field, or failing that the <see cref="Select"/> field if it is defined in the same
    /// register as this excludable segment, associated with this excludable segment.
    /// </summary>
    public required FieldsInstance Start { get; init; }

    /// <summary>
    /// Represents the SEGMUX field associated with this excludable segment.
    /// </summary>
    public required FieldsInstance Mux { get; init; }

    // The DOMCTRL is associated with the SIGSEL by a DOMAIN or DOMEXTERNAL flag being attached to both of the fields.
    // Therefore, it controls the domain the entire excludable segment, and not just the SEGMUX, which is why this
    // isn't required or init-only.
    public FieldsInstanceRef DomCtrl { get; init; }

    /// <summary>
    /// The segment can be excluded from the scan path entirely, so its shortest length is zero.
    /// </summary>
    public uint MinLength => 0;

    /// <summary>
    /// When included, every member counts at its longest; e.g. members of 3 and 5 bits give 8.
    /// </summary>
    public uint MaxLength => Members.Sum(m => m.MaxLength);

    public ExcludableSegment(string name, IReadOnlyList<IAssemblyMember> members) => (Name, Members) = (name, members);

    public override string ToString() => $"{Name} [{Members.StringJoin(",")}]";
}
