namespace Melnotro.BOM.Schema
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Compares and checks the equality of the string representation of the BOM parameters values.
    /// </summary>
    public sealed class BomParameterStrValueComparer : IComparer<IBomParameter>, IEqualityComparer<IBomParameter>
    {
        /// <summary>
        /// One shared instance exists for each string comparison mode, each created on first use.
        /// </summary>
        private static readonly Lazy<BomParameterStrValueComparer> CurrentCultureComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(StringComparer.CurrentCulture));

        private static readonly Lazy<BomParameterStrValueComparer> CurrentCultureIgnoreCaseComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(StringComparer.CurrentCultureIgnoreCase));

        private static readonly Lazy<BomParameterStrValueComparer> InvariantCultureComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(StringComparer.InvariantCulture));

        private static readonly Lazy<BomParameterStrValueComparer> InvariantCultureIgnoreCaseComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(StringComparer.InvariantCultureIgnoreCase));

        private static readonly Lazy<BomParameterStrValueComparer> OrdinalComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(StringComparer.Ordinal));

        private static readonly Lazy<BomParameterStrValueComparer> OrdinalIgnoreCaseComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(StringComparer.OrdinalIgnoreCase));

        private static readonly Lazy<BomParameterStrValueComparer> NaturalComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(NaturalStringComparer.Default));

        private static readonly Lazy<BomParameterStrValueComparer> BomComparer =
            new Lazy<BomParameterStrValueComparer>(() => new BomParameterStrValueComparer(BomStringComparer.Default));

        private readonly IComparer<string> comparer;
        private readonly IEqualityComparer<string> equalityComparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="BomParameterStrValueComparer" /> class
        /// from the specified comparer for string values.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public BomParameterStrValueComparer(IComparer<string> comparer)
        {
            this.comparer = comparer;

            // The cast gives null if the comparer passed in does not also implement
            // IEqualityComparer<string>. All the built-in instances here are StringComparer
            // objects, which do implement it, but Equals and GetHashCode depend on that cast
            // succeeding.
            this.equalityComparer = comparer as IEqualityComparer<string>;
        }

        /// <summary>
        /// Gets the recommended default comparer for BOM parameters.
        /// </summary>
        /// <value>The default BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer Default
        {
            get
            {
                // The default is the BOM string comparer, not ordinal or culture-based comparison.
                return Bom;
            }
        }

        /// <summary>
        /// Gets the BOM parameter string value comparer for current culture.
        /// </summary>
        /// <value>The current culture BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer CurrentCulture
        {
            get
            {
                return CurrentCultureComparer.Value;
            }
        }

        /// <summary>
        /// Gets the BOM parameter string value comparer for current culture with case insensitive comparison.
        /// </summary>
        /// <value>The current culture ignore case BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer CurrentCultureIgnoreCase
        {
            get
            {
                return CurrentCultureIgnoreCaseComparer.Value;
            }
        }

        /// <summary>
        /// Gets the BOM parameter string value comparer for invariant culture.
        /// </summary>
        /// <value>The invariant culture BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer InvariantCulture
        {
            get
            {
                return InvariantCultureComparer.Value;
            }
        }

        /// <summary>
        /// Gets the BOM parameter string value comparer for invariant culture with case insensitive comparison.
        /// </summary>
        /// <value>The invariant culture ignore case BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer InvariantCultureIgnoreCase
        {
            get
            {
                return InvariantCultureIgnoreCaseComparer.Value;
            }
        }

        /// <summary>
        /// Gets the BOM parameter string value comparer for ordinal comparison.
        /// </summary>
        /// <value>The ordinal BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer Ordinal
        {
            get
            {
                return OrdinalComparer.Value;
            }
        }

        /// <summary>
        /// Gets the BOM parameter string value comparer for case insensitive ordinal comparison.
        /// </summary>
        /// <value>The ordinal ignore case BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer OrdinalIgnoreCase
        {
            get
            {
                return OrdinalIgnoreCaseComparer.Value;
            }
        }

        /// <summary>
        /// Gets the natural BOM parameter string value comparer.
        /// </summary>
        /// <value>The natural BOM parameter string value comparer.</value>
        public static BomParameterStrValueComparer Natural
        {
            get
            {
                return NaturalComparer.Value;
            }
        }

        /// <summary>
        /// Gets the Bill-of-Materials string value comparer.
        /// </summary>
        /// <value>The parameter string value comparer for Bill-of-Materials.</value>
        public static BomParameterStrValueComparer Bom
        {
            get
            {
                return BomComparer.Value;
            }
        }

        /// <summary>
        /// Compares the string representation of the values of the specified BOM parameters.
        /// </summary>
        /// <param name="x">The first object.</param>
        /// <param name="y">The second object.</param>
        /// <returns>int.</returns>
        public int Compare(IBomParameter x, IBomParameter y)
        {
            // Null sorts before any parameter, and two nulls count as equal.
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Only the string forms are compared, so numbers are ordered as text unless the
            // comparer passed in handles digits.
            return this.comparer.Compare(x.StrValue, y.StrValue);
        }

        /// <summary>
        /// Determines whether the string representation of the values 
        /// of the specified BOM parameters are equal.
        /// </summary>
        /// <remarks>
        /// The actual rule depends on the comparer specified to the constructor of the comparer object.
        /// </remarks>
        /// <param name="x">The first object.</param>
        /// <param name="y">The second object.</param>
        /// <returns><c>true</c> if the specified objects are equal, otherwise <c>false</c>.</returns>
        public bool Equals(IBomParameter x, IBomParameter y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // Exactly one null means the two are not equal; two nulls were already caught by the
            // reference check above.
            if (x == null || y == null)
            {
                return false;
            }

            return this.equalityComparer.Equals(x.StrValue, y.StrValue);
        }

        /// <summary>
        /// Returns a hash code for the string representation of the values 
        /// of the specified BOM parameter using the default string comparison rules.
        /// </summary>
        /// <remarks>
        /// The actual rule depends on the comparer specified to the constructor of the comparer object.
        /// </remarks>
        /// <param name="obj">The object.</param>
        /// <returns>The hash code, or <c>0</c> if <paramref name="obj" /> is <c>null</c>.</returns>
        public int GetHashCode(IBomParameter obj)
        {
            // A null parameter hashes to 0, which matches the null handling in Equals.
            return obj == null ? 0 : this.equalityComparer.GetHashCode(obj.StrValue);
        }
    }
}
