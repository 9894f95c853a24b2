/*
 * Serializable value pairing a type name with feature flags, where equality and hashing both use
 * the two fields so instances compare by value.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.ExternalApi;

[Serializable]
internal class RuntimeInterface : IEquatable<RuntimeInterface>
{
    /// <summary>
    /// Shared instance with an empty name and no flags; it equals any other instance built from
    /// those same two values.
    /// </summary>
    public static RuntimeInterface Null { get; } = new RuntimeInterface("", RuntimeInterfaceFlags.None);

    public string TypeName { get; }
    public RuntimeInterfaceFlags Features { get; }

    public RuntimeInterface(string typeName, RuntimeInterfaceFlags features)
    {
        TypeName = Guard.AgainstNull(typeName, nameof(typeName));
        Features = features;
    }

    public override string ToString()
    {
        return $"{TypeName} ({Features})";
    }

    public bool Equals(RuntimeInterface? other)
    {
        // A null argument is never equal, which also covers the object overload when its cast to
        // this type yields null.
        if (other == null)
            return false;

        return TypeName == other.TypeName && Features == other.Features;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as RuntimeInterface);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(TypeName, Features);
    }
}
