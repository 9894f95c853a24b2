using System;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// A readonly identifier which uniquely identifies a user-defined attribute (by combining its
    /// other properties with its declaring instance-path).
    /// </summary>
    internal record FieldIdent
        (string ExtendedFieldName, InstancePath InstancePath, int LineNo)
    {
    /// <summary>
    /// Two objects are equal if they have the same field name (ignoring case) and instance path.
    /// </summary>
    public virtual bool Equals(FieldIdent other) =>
        other is not null &&
        ExtendedFieldName.BsdlEquals(other.ExtendedFieldName) &&
        InstancePath.Equals(other.InstancePath);

    /// <summary>
    /// Hashes only the name and path, like Equals, so the same field met on different lines hashes
    /// alike; the name hash ignores case.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(ExtendedFieldName, StringComparer.InvariantCultureIgnoreCase);
        hash.Add(InstancePath);
        return hash.ToHashCode();
    }

    /// <summary>
    /// Without an instance path only the bare field name is shown, with no leading dot.
    /// </summary>
    public override string ToString() => InstancePath == InstancePath.Null
        ? ExtendedFieldName
        : $"{InstancePath}.{ExtendedFieldName}";
    }
}
