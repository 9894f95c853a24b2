/*
 * Identifies one named instance together with the index ranges applied to it. Two references are
 * equal when their names and index sequences match, and the reference prints back in name(indexes)
 * form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// This type represents a reference to a particular instance (specified by its name), which is
    /// optionally indexed if that instance is an array and/or nested.
    /// (e.g. sba = core_A(sbd_1)(sbe))
    /// </summary>
    internal readonly struct InstanceArrayRef : IEquatable<InstanceArrayRef>
    {
        public string Name { get; }
        public IReadOnlyList<IntegerRange> Indexes { get; }

        /// <summary>
        /// A null index list is stored as an empty array, so values built through this constructor
        /// never hold null Indexes.
        /// </summary>
        public InstanceArrayRef(string name, IReadOnlyList<IntegerRange>? indexes = null)
        {
            Name = name;
            Indexes = indexes ?? Array.Empty<IntegerRange>();
        }

        /// <summary>
        /// The null checks cover default(InstanceArrayRef), which bypasses the constructor and
        /// leaves Indexes null. When both lists are null the references match; otherwise the
        /// indexes are compared element by element, in order.
        /// </summary>
        public bool Equals(InstanceArrayRef other)
        {
            if (Name != other.Name)
                return false;
            if (Indexes == null && other.Indexes == null)
                return true;
            if (Indexes == null || other.Indexes == null)
                return false;
            return Indexes.SequenceEqual(other.Indexes);
        }

        public override bool Equals(object? obj) =>
            obj is InstanceArrayRef otherRef && Equals(otherRef);

        /// <summary>
        /// Mixes in the name and then each range in order, so references that are equal under
        /// Equals hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();
            hash.Add(Name);
            if (Indexes != null)
            {
                foreach (var item in Indexes)
                {
                    hash.Add(item);
                }
            }
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns the bare name when there are no indexes, which includes the null list of a
        /// default value. Otherwise the ranges follow in parentheses.
        /// </summary>
        public override string ToString()
        {
            if (Indexes == null || Indexes.Count == 0)
                return Name;
            else
                return $"{Name}({Indexes.StringJoin(", ")})";
        }
    }
}
