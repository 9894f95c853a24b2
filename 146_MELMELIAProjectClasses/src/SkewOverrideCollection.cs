/*
 * Groups frequency skew overrides by subchain name, where the empty string stands for the whole
 * chain, on top of a MultiValueDictionary. Add appends overrides under a name, and Combine builds
 * a new collection from both inputs without changing either one. Equality compares the set of
 * subchain names and then, subchain by subchain, the overrides, using set comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    public class SkewOverrideCollection : IEquatable<SkewOverrideCollection>
    {
        public static string WholeChain { get; } = "";

        private readonly MultiValueDictionary<string, FrequencySkewOverride> m_overrides =
            new MultiValueDictionary<string, FrequencySkewOverride>();

        /// <summary>
        /// Totals the overrides across all subchains, not the number of subchains.
        /// </summary>
        public int Count => m_overrides.Sum(group => group.Count());

        /// <summary>
        /// Subchain names. Empty string is the whole chain.
        /// </summary>
        public IEnumerable<string> Subchains => m_overrides.Keys;

        public IEnumerable<FrequencySkewOverride> GetOverrides(string name) => m_overrides[name];

        public void Add(string name, FrequencySkewOverride skewOverride) =>
            Add(name, skewOverride.Singleton());

        public void Add(string name, IEnumerable<FrequencySkewOverride> overrides)
        {
            // A null name is rejected, while the empty string is allowed because it means
            // WholeChain.
            Guard.AgainstNull(name, nameof(name));
            m_overrides.Add(name, overrides);
        }

        public SkewOverrideCollection Combine(SkewOverrideCollection other)
        {
            var combined = new SkewOverrideCollection();

            void Merge(SkewOverrideCollection collection)
            {
                foreach (string subchain in collection.Subchains)
                {
                    combined.Add(subchain, collection.GetOverrides(subchain));
                }
            }

            // This collection is merged first and the other second, so a subchain found in both
            // gets Add called once for each collection under the same key.
            Merge(this);
            Merge(other);

            return combined;
        }

        public bool Equals(SkewOverrideCollection other)
        {
            if (other == null)
            {
                return false;
            }

            // Subchain names are checked first with IsSameSet, so each GetOverrides call below
            // uses a name that both collections report.
            if (!Subchains.IsSameSet(other.Subchains))
            {
                return false;
            }

            return Subchains.All(n => GetOverrides(n).IsSameSet(other.GetOverrides(n)));
        }

        public override bool Equals(object obj) => Equals(obj as SkewOverrideCollection);

        /// <summary>
        /// The hash uses only the total Count.
        /// </summary>
        public override int GetHashCode() => Count.GetHashCode();
    }
}
