/*
 * Abstract record tying a CompatVersion to a description and ordered sub-items, with value
 * equality; subclasses decide through Combine how two records merge.
 */
using System;
using System.Linq;

namespace MELMELIA.Preamble
{
    public abstract class CompatVersionInfo : IEquatable<CompatVersionInfo>
    {
        public string Description { get; }
        public CompatVersion CompatVersion { get; }
        public string[] SubItems { get; }

        protected CompatVersionInfo(CompatVersion compatVersion, string description = null,
            params string[] subItems)
        {
            // With no description given, the version's own description is used; an empty result is
            // accepted only when the version's Name is "Base".
            Description = description ?? compatVersion.Description;
            if (string.IsNullOrEmpty(Description) && compatVersion.Name != "Base")
            {
                throw new ArgumentException("No description for CompatVersion", nameof(description));
            }
            CompatVersion = compatVersion;
            SubItems = subItems;
        }

        /// <summary>
        /// Requires the same CompatVersion instance, equal descriptions, and the same sub-items in
        /// the same order.
        /// </summary>
        public bool Equals(CompatVersionInfo other) =>
            other != null &&
            Description == other.Description &&
            ReferenceEquals(CompatVersion, other.CompatVersion) &&
            SubItems.SequenceEqual(other.SubItems);

        public override bool Equals(object obj) => Equals(obj as CompatVersionInfo);

        public override int GetHashCode()
        {
            // Hashes the same fields Equals compares, in order, so equal records get equal hashes.
            var hc = new HashCode();
            hc.Add(Description);
            hc.Add(CompatVersion);
            foreach (var si in SubItems)
            {
                hc.Add(si);
            }
            return hc.ToHashCode();
        }

        public abstract CompatVersionInfo Combine(CompatVersionInfo other);

        public override string ToString() => $"{CompatVersion}: {Description}";
    }
}
