namespace MELMELIA.ProjectClasses.Variants
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using MELMELIA.ProjectClasses.Logic;

    /// <summary>
    /// A Collection of all variations made to a single variant of a board file.
    /// </summary>
    public class BoardVariationCollection : IEnumerable<Variation>, IEquatable<BoardVariationCollection>
    {
        /// <summary>
        /// Items are only added through AddVariation, so no stored variation conflicts with one
        /// added after it.
        /// </summary>
        readonly List<Variation> m_list = new List<Variation>();

        /// <summary>
        /// Number of variations currently in the variant
        /// </summary>
        public int Count => m_list.Count;


        /// <summary>
        /// Return all the device variations in the collection that relate to a <see cref="TestDevice"/>
        /// </summary>
        public IEnumerable<DeviceVariation<TestDevice>> TestDeviceVariations
            => m_list.OfType<DeviceVariation<TestDevice>>();

        /// <summary>
        /// Return all the device variations in the collection that relate to a <see cref="JtagDeviceBase"/>
        /// </summary>
        public IEnumerable<DeviceVariation<JtagDeviceBase>> JtagDeviceVariations
            => m_list.OfType<DeviceVariation<JtagDeviceBase>>();

        /// <summary>
        /// Return all the device variations in the collection that relate to an <see cref="LogicDevice"/>
        /// </summary>
        public IEnumerable<DeviceVariation<LogicDevice>> LogicDeviceVariations
            => m_list.OfType<DeviceVariation<LogicDevice>>();


        /// <summary>
        /// Return all the device variations in the collection that relate to an <see cref="IgnoredDevice"/>
        /// </summary>
        public IEnumerable<DeviceVariation<IgnoredDevice>> IgnoreDeviceVariations
            => m_list.OfType<DeviceVariation<IgnoredDevice>>();

        /// <summary>
        /// Return all the device variations in the collection that relate to an <see cref="UnfittedDevice"/>
        /// </summary>
        public IEnumerable<DeviceVariation<UnfittedDevice>> UnfittedDeviceVariations
            => m_list.OfType<DeviceVariation<UnfittedDevice>>();

        /// <summary>
        /// Return all the device variations in the collection that relate to an <see cref="ExcludedDevice"/>
        /// </summary>
        public IEnumerable<DeviceVariation<ExcludedDevice>> ExcludedDeviceVariations
            => m_list.OfType<DeviceVariation<ExcludedDevice>>();

        /// <summary>
        /// Return all the connection variations in the collection.
        /// </summary>
        public IEnumerable<ConnectionVariation> ConnectionVariations
            => m_list.OfType<ConnectionVariation>();

        /// <summary>
        /// Return all the constant pin variations in the collection.
        /// </summary>
        public IEnumerable<ConstantPinVariation> ConstantPinVariations
            => m_list.OfType<ConstantPinVariation>();

        /// <summary>
        /// Return all the disconnected pin variations in the collection.
        /// </summary>
        public IEnumerable<DisconnectPinVariation> DisconnectPinVariations
            => m_list.OfType<DisconnectPinVariation>();

        /// <summary>
        /// Return all the configuration variations in the collection.
        /// </summary>
        public IEnumerable<ConfigurationVariation> ConfigurationVariations
            => m_list.OfType<ConfigurationVariation>();

        /// <summary>
        /// Return all the functionally tested removed variations in the collection.
        /// </summary>
        public IEnumerable<FunctionallyTestedRemovedVariation> FunctionallyTestedRemovedVariations
            => m_list.OfType<FunctionallyTestedRemovedVariation>();


        /// <summary>
        /// Add the given variation to the collection.
        /// If the variation conflicts with one already in the collection then it is not added and false is returned.
        /// </summary>
        /// <param name="variation">The variation to add.</param>
        /// <returns>True if variation was added to the collection.
        /// False if the variation conflicts with one already in the collection.</returns>
        public bool AddVariation(Variation variation)
        {
            // Null is rejected with an exception, because a false return is reserved for a
            // conflict.
            if (variation == null)
                throw new ArgumentNullException(nameof(variation));

            // Each stored variation is asked whether it conflicts with the new one. The new one is
            // never asked about the stored ones.
            if (m_list.Any(v => v.ConflictsWith(variation)))
                return false;

            m_list.Add(variation);
            return true;
        }

        /// <summary>
        /// Removes the given variation from the collection.
        /// </summary>
        /// <param name="variation">The Variation to remove.</param>
        /// <returns>True if variation was removed from the collection.
        /// False if the variation doesn't exist in the collection.</returns>
        public bool RemoveVariation(Variation variation) => m_list.Remove(variation);

        #region Interface members
        /// <summary>
        /// The non-generic enumerator hands off to the generic one, so both walk the list in
        /// insertion order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <inheritdoc />
        public IEnumerator<Variation> GetEnumerator() => m_list.GetEnumerator();
        #endregion

        #region IEquatable
        /// <summary>
        /// Two collections are equal when they hold pairwise deep-equal variations in any order.
        /// Insertion order does not matter.
        /// </summary>
        public bool Equals(BoardVariationCollection other)
        {
            if (other == null)
                return false;

            // Comparing counts first skips copying and sorting when the sizes differ.
            if (m_list.Count != other.m_list.Count)
                return false;

            //Sort the lists, then use DeepEquals to compare the items at each index in order.
            //Using DeepEquals means we don't have to guarantee implementing equatable for every variation class.
            var list1 = m_list.ToList();
            // Sorting copies leaves both live lists, and so their enumeration order, untouched.
            var list2 = other.m_list.ToList();
            // Both copies use the same comparer so matching variations line up at the same index.
            // This relies on VariationComparer ordering deep-equal variations consistently.
            list1.Sort(VariationComparer.Instance);
            list2.Sort(VariationComparer.Instance);

            for (var i = 0; i < list1.Count; i++)
            {
                // One mismatched pair is enough to make the collections unequal. Any items left
                // unchecked cannot change that.
                if (!list1[i].DeepEquals(list2[i]))
                    return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as BoardVariationCollection);

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Variations are added to the hash in sorted order, matching Equals. An empty collection
            // gives the hash of no items.
            var hashCode = new HashCode();
            var sorted = m_list.ToList();
            sorted.Sort(VariationComparer.Instance);
            foreach (var v in sorted)
                hashCode.Add(v);
            return hashCode.ToHashCode();
        }
        #endregion
    }
}
