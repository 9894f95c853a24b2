namespace Melnotro.BOM.Schema
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines an equality comparer for BOM parameter definition objects.
    /// </summary>
    internal sealed class BomParameterDefinitionEqualityComparer : IEqualityComparer<IBomParameterDefinition>
    {
        private static readonly
            Lazy<IEqualityComparer<IBomParameterDefinition>> defaultComparer =
                    new Lazy<IEqualityComparer<IBomParameterDefinition>>(() =>
                                new BomParameterDefinitionEqualityComparer());

        /// <summary>
        /// When this is true, two definitions with the same name but different types count as
        /// equal.
        /// </summary>
        private readonly bool ignoreType;

        /// <summary>
        /// Initializes a new instance of the <see cref="BomParameterDefinitionEqualityComparer" /> class
        /// for comparison definitions for equality.
        /// </summary>
        public BomParameterDefinitionEqualityComparer() : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BomParameterDefinitionEqualityComparer" /> class
        /// for comparison definitions for equality.
        /// </summary>
        /// <param name="ignoreType">
        /// if set to <c>true</c>, when the comparer checks the equality, the <see cref="IBomParameterDefinition.Type"/> will be ignored.
        /// </param>
        public BomParameterDefinitionEqualityComparer(bool ignoreType)
        {
            this.ignoreType = ignoreType;
        }

        /// <summary>
        /// Gets the default BOM parameter definition equality comparer.
        /// </summary>
        /// <value>The default BOM parameter definition equality comparer.</value>
        public static IEqualityComparer<IBomParameterDefinition> Default
        {
            get
            {
                return defaultComparer.Value;
            }
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison rules.
        /// </summary>
        /// <param name="x">The first object.</param>
        /// <param name="y">The second object.</param>
        /// <returns><c>true</c> if the specified objects are equal, otherwise <c>false</c>.</returns>
        /// <seealso cref="BomParameterDefinitionEqualityComparer(bool)"/>
        bool IEqualityComparer<IBomParameterDefinition>.Equals(IBomParameterDefinition x, IBomParameterDefinition y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Names are matched ignoring case, so GetHashCode must produce case-independent hashes
            // to stay consistent with this.
            var sameName = string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);

            return this.ignoreType
                        ? sameName
                        : sameName && x.Type == y.Type;
        }

        /// <summary>
        /// Returns a hash code for the specified object using the default object comparison rules.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>A hash code for the specified object.</returns>
        int IEqualityComparer<IBomParameterDefinition>.GetHashCode(IBomParameterDefinition obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // A null name hashes to 0 regardless of type, which is still consistent because two
            // null names are equal in Equals.
            if (obj.Name == null)
            {
                return 0;
            }

            // Upper-casing the name makes names that differ only in case hash the same. ToUpper
            // uses the current culture, while Equals uses ordinal comparison.
            var hash = obj.Name.ToUpper().GetHashCode();
            // The type is XOR-ed in only when types take part in equality, so definitions with the
            // same name but different types usually get different hashes.
            return this.ignoreType ? hash : hash ^ (int)obj.Type;
        }
    }
}
