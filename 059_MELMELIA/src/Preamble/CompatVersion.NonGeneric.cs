/*
 * Abstract base for version entries that pair a number, a Version, a display name and a
 * description; entries sort by Version and print as their Name.
 */
using System;

namespace MELMELIA.Preamble
{
    public abstract class CompatVersion : IComparable<CompatVersion>, IComparable
    {
        protected CompatVersion(uint value, Version version, string name, string description)
        {
            Value = value;
            Version = version;
            Name = name;
            Description = description;
        }

        public uint Value { get; }
        public Version Version { get; }
        public string Name { get; }
        public string Description { get; }

        public override string ToString() => Name;

        /// <summary>
        /// Only Version decides the order, so Value, Name and Description play no part in sorting.
        /// </summary>
        public int CompareTo(CompatVersion other) => Version.CompareTo(other.Version);
        /// <summary>
        /// A non-null argument that is not a CompatVersion makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((CompatVersion)obj);
    }
}
