namespace Melnotro.BOM.Schema
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Compares and checks the equality of the BOM parameters values.
    /// </summary>
    /// <typeparam name="TParamType">The BOM parameter type.</typeparam>
    internal sealed class BomParameterValueComparer<TParamType> :
                                IComparer<IBomParameter>,
                                IEqualityComparer<IBomParameter>
    {
        private static readonly Lazy<BomParameterValueComparer<TParamType>> defaultComparer =
            new Lazy<BomParameterValueComparer<TParamType>>(() => new BomParameterValueComparer<TParamType>());

        /// <summary>
        /// These are resolved once for each closed generic type, because static fields in a generic
        /// class are separate for each TParamType.
        /// </summary>
        private static readonly IComparer<TParamType> defaultValueComparer = Comparer<TParamType>.Default;
        private static readonly IEqualityComparer<TParamType> defaultValueEqualityComparer = EqualityComparer<TParamType>.Default;

        /// <summary>
        /// Gets the default BOM parameter value comparer.
        /// </summary>
        /// <value>The default BOM parameter value comparer.</value>
        public static BomParameterValueComparer<TParamType> Default
        {
            get
            {
                return defaultComparer.Value;
            }
        }

        /// <summary>
        /// Compares the values of the BOM parameters using the default comparer.
        /// </summary>
        /// <param name="x">The first object.</param>
        /// <param name="y">The second object.</param>
        /// <returns>A signed integer that indicates the relative values of xand y, as shown in the following table.
        /// Value Meaning Less than zero xis less than y.
        /// Zero xequals y.
        /// Greater than zero xis greater than y.
        /// </returns>
        public int Compare(IBomParameter x, IBomParameter y)
        {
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

            // Values of different types, or string-typed values, fall back to comparing their text
            // with the BOM string comparer.
            if (typeof(TParamType) == typeof(string) || x.Type != y.Type)
            {
                return BomParameterStrValueComparer.Default.Compare(x, y);
            }

            // default(TParamType) is passed as the fallback value handed to GetValue.
            return CompareValues(
                    x.GetValue(default(TParamType)),
                    y.GetValue(default(TParamType)),
                    defaultValueComparer);
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default equality comparer.
        /// </summary>
        /// <param name="x">The first object x.</param>
        /// <param name="y">The second object y.</param>
        /// <returns><c>true</c> if the specified objects are equal, otherwise <c>false</c>.</returns>
        public bool Equals(IBomParameter x, IBomParameter y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // The fallback for equality uses ordinal ignore-case matching, which is a different
            // rule from the BOM comparer that Compare uses, so two values can compare as nonzero
            // yet still be equal here.
            if (typeof(TParamType) == typeof(string) || x.Type != y.Type)
            {
                return BomParameterStrValueComparer.OrdinalIgnoreCase.Equals(x, y);
            }

            return defaultValueEqualityComparer.Equals(
                    x.GetValue(default(TParamType)),
                    y.GetValue(default(TParamType)));
        }

        /// <summary>
        /// Returns a hash code for the specified object using the default equality comparison rules.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>A hash code for the specified object.</returns>
        public int GetHashCode(IBomParameter obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // The hash uses the text for every type, because Equals compares text when the two
            // parameters' types differ.
            return BomParameterStrValueComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }

        private int CompareValues<T>(T x, T y, IComparer<T> comparer)
        {
            // For value types, ReferenceEquals boxes both values and returns false, so equal
            // values reach the comparer.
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

            return comparer.Compare(x, y);
        }
    }
}
