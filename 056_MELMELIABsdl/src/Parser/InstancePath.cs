/*
 * Stores a hierarchy path as an immutable list of instance references, outermost first, and treats
 * the default value as the empty path. Slicing with a Range and Reduce both return new paths and
 * leave the existing list unchanged. Reduce appends one reference at the inner end. Equality,
 * hashing and ToString all follow the references in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// This type represents a path to an instance inside a BSDL component.
    /// This path consists of the instance references for the hierarchy, listed in the order from
    /// the outer-most instance ending with the name of the instance.
    /// (e.g. io = hostA_dbf1.hostA_dbd.hostA_dba)
    /// </summary>
    internal readonly struct InstancePath : IEquatable<InstancePath>, IEnumerable<InstanceArrayRef>
    {
        /// <summary>
        /// This is null for default(InstancePath). Every member reads through Instances, which
        /// substitutes an empty list.
        /// </summary>
        private readonly IReadOnlyList<InstanceArrayRef>? m_instances;

        public static InstancePath Null { get; } = default;

        private IReadOnlyList<InstanceArrayRef> Instances => m_instances ?? Array.Empty<InstanceArrayRef>();

        public int Count => Instances.Count;

        public InstanceArrayRef this[int index] => Instances[index];

        /// <summary>
        /// Resolves from-end indexes against Count, then checks the bounds. With three references,
        /// [1..] gives start 1, end 3 and a path of two. [2..1] throws because its length is
        /// negative, and an empty slice returns the shared Null path.
        /// </summary>
        public InstancePath this[Range range]
        {
            get
            {
                int start = range.Start.GetOffset(Count);
                int end = range.End.GetOffset(Count);
                int length = end - start;
                if (start < 0 || start > Count)
                    throw new ArgumentOutOfRangeException(nameof(range), "Start index is invalid");
                if (end < 0 || end > Count)
                    throw new ArgumentOutOfRangeException(nameof(range), "End index is invalid");
                if (length < 0)
                    throw new ArgumentOutOfRangeException(nameof(range), "Range count is negative");
                if (length == 0)
                    return InstancePath.Null;

                return new InstancePath(Instances.Skip(start).Take(length).ToList());
            }
        }

        public InstancePath(IReadOnlyList<InstanceArrayRef> instances)
        {
            m_instances = instances;
        }

        /// <summary>
        /// Order matters. The default path equals a path built from an empty list, because both
        /// read as empty.
        /// </summary>
        public bool Equals(InstancePath other) =>
            Instances.SequenceEqual(other.Instances);

        public override bool Equals(object? obj) =>
            obj is InstancePath other && Equals(other);

        public static bool operator ==(InstancePath left, InstancePath right) =>
            left.Equals(right);

        public static bool operator !=(InstancePath left, InstancePath right) =>
            !(left == right);

        /// <summary>
        /// Combines the references' hashes in order so equal paths hash alike. The empty path and
        /// the default path both get the hash of no items.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();
            foreach (var instance in Instances)
            {
                hash.Add(instance.GetHashCode());
            }
            return hash.ToHashCode();
        }

        public override string ToString() =>
            Instances.StringJoin(".");
        
        /// <summary>
        /// Returns a new path with the reference added at the inner end and leaves the input
        /// untouched. An empty input gets a fresh one-element array instead of a copied list.
        /// </summary>
        public static InstancePath Reduce(InstancePath list, InstanceArrayRef instance) =>
            list.Instances.Count == 0 ? new InstancePath(new[] { instance }) :
            new InstancePath(list.Instances.Append(instance).ToList());

        public IEnumerator<InstanceArrayRef> GetEnumerator() => Instances.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
