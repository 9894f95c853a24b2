using System;

namespace Melnotro.Infrastructure.Components
{
    /// <summary>
    /// Identifies a component: its GUID and version.
    /// </summary>
    [Serializable]
    public struct ComponentId : IEquatable<ComponentId>
    {
        public ComponentId(Guid guid, Version version)
        {
            Guid = guid;
            Version = version;
        }

        public Guid Guid { get; }
        public Version Version { get; }

        public bool Equals(ComponentId other) => Guid == other.Guid && Equals(Version, other.Version);
        public override bool Equals(object obj) => obj is ComponentId other && Equals(other);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(ComponentId a, ComponentId b) => a.Equals(b);
        public static bool operator !=(ComponentId a, ComponentId b) => !a.Equals(b);

        public override string ToString() => Guid.ToString("B").ToUpperInvariant() + (Version == null ? "" : " " + Version);
    }

    /// <summary>
    /// A component's identity with its name and description.
    /// </summary>
    [Serializable]
    public class ComponentReference
    {
        public ComponentReference(ComponentId id, string name, string description)
        {
            Id = id;
            Name = name;
            Description = description;
        }

        public ComponentId Id { get; }
        public string Name { get; }
        public string Description { get; }

        public override string ToString() => $"{Name} {Id}";
    }
}
