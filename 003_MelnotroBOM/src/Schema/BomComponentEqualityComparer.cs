/*
 * Decides whether two BOM components count as the same, optionally by catalog item and by a chosen
 * list of named parameters, so that components can be grouped or looked up in hash-based
 * collections. The shared CatalogItem instance compares catalog items only.
 * CatalogItemWithParameters and Parameters build a new comparer on each call, which also checks
 * the listed parameters. GetHashCode reads the same flag and parameter names as Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Schema
{
    public sealed class BomComponentEqualityComparer : IEqualityComparer<IBomComponent>
    {
        /// <summary>
        /// Backs the CatalogItem property and is built on first use. The parameterless constructor
        /// leaves the parameter list empty, so this instance compares catalog items and nothing
        /// else.
        /// </summary>
        private static readonly Lazy<IEqualityComparer<IBomComponent>> catalogItemComparer =
            new Lazy<IEqualityComparer<IBomComponent>>(() => new BomComponentEqualityComparer());

        private readonly bool compareCatalogItem;
        /// <summary>
        /// Starts empty so that the parameterless constructor checks no parameters.
        /// </summary>
        private readonly IEnumerable<string> compareParameters = Enumerable.Empty<string>();

        public BomComponentEqualityComparer()
        {
            this.compareCatalogItem = true;
        }

        public BomComponentEqualityComparer(IEnumerable<string> compareParameters, bool compareCatalogItem)
        {
            this.compareCatalogItem = compareCatalogItem;
            this.compareParameters = compareParameters;
        }

        public static IEqualityComparer<IBomComponent> CatalogItem => catalogItemComparer.Value;

        public static IEqualityComparer<IBomComponent> CatalogItemWithParameters(IEnumerable<string> compareParameters) =>
            new BomComponentEqualityComparer(compareParameters, true);

        public static IEqualityComparer<IBomComponent> Parameters(IEnumerable<string> compareParameters) =>
            new BomComponentEqualityComparer(compareParameters, false);

        bool IEqualityComparer<IBomComponent>.Equals(IBomComponent x, IBomComponent y)
        {
            if (x == y)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if (compareCatalogItem && x.CatalogItem != y.CatalogItem)
            {
                return false;
            }

            foreach (string parameterName in this.compareParameters)
            {
                // If a parameter is present on one component but absent from the other, the two
                // components are unequal.
                if (x.Parameters.TryGet(parameterName, out IBomParameter xParam) !=
                    y.Parameters.TryGet(parameterName, out IBomParameter yParam))
                {
                    return false;
                }

                // Parameters are first compared by reference and then through their
                // IEquatable<IBomParameter> implementation.
                if (xParam != yParam && !(xParam as IEquatable<IBomParameter>).Equals(yParam))
                {
                    return false;
                }
            }

            return true;
        }

        int IEqualityComparer<IBomComponent>.GetHashCode(IBomComponent obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Starts from the hash of the catalog item's UniqueIdFull, or 0 when there is no
            // catalog item or it is not compared. Each listed parameter is XORed in, and a missing
            // one adds 0. Because XOR ignores order, the names {"A","B"} and {"B","A"} give the
            // same hash.
            int hashcode = this.compareCatalogItem ? (obj.CatalogItem?.UniqueIdFull.GetHashCode() ?? 0) : 0;

            foreach (string parameterName in this.compareParameters)
            {
                hashcode ^= obj.Parameters.TryGet(parameterName, out IBomParameter param) ? param.GetHashCode() : 0;
            }

            return hashcode;
        }
    }
}
