/*
 * Orders BOM components by a list of parameter names, each with its own sort direction, with an
 * optional second list consulted only to break ties. Compare looks up each named parameter on both
 * components and lets the first difference decide. Shared comparers for the default Designator,
 * Comment, Footprint order and for designator-only order are built lazily and reused, while the
 * factory methods build new instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.BOM.Schema
{
    internal sealed class BomComponentComparer : IComparer<IBomComponent>
    {
        private static readonly TupleList<string, ListSortDirection> DefaultParameters =
            new() {{ "Designator", ListSortDirection.Ascending }, { "Comment", ListSortDirection.Ascending }, { "Footprint", ListSortDirection.Ascending }};
        private static readonly Lazy<IComparer<IBomComponent>> DefaultComparer =
            new(() => new BomComponentComparer(DefaultParameters.AsEnumerable(), null));
        private static readonly Lazy<IComparer<IBomComponent>> DesignatorComparer =
            new(() => new BomComponentComparer(Tuple.Create("Designator", ListSortDirection.Ascending)));

        private readonly IEnumerable<Tuple<string, ListSortDirection>> compareParameters;
        /// <summary>
        /// Tie-break list; may be null, and is used only when every entry of compareParameters
        /// compares equal.
        /// </summary>
        private readonly IEnumerable<Tuple<string, ListSortDirection>> allParameters;

        public BomComponentComparer(IEnumerable<Tuple<string, ListSortDirection>> compareParameters, IEnumerable<Tuple<string, ListSortDirection>> allParameters = null)
        {
            this.compareParameters = compareParameters;
            this.allParameters = allParameters;
        }
        public BomComponentComparer(params Tuple<string, ListSortDirection>[] compareParameters) : this(compareParameters.AsEnumerable(), null) { }

        public static IComparer<IBomComponent> Default() => DefaultComparer.Value;
        public static IComparer<IBomComponent> Default(IEnumerable<Tuple<string, ListSortDirection>> allParameters) => new BomComponentComparer(DefaultParameters.AsEnumerable(), allParameters);
        public static IComparer<IBomComponent> Designator => DesignatorComparer.Value;
        public static IComparer<IBomComponent> Parameters(IEnumerable<Tuple<string, ListSortDirection>> compareParameters) => new BomComponentComparer(compareParameters, null);
        public static IComparer<IBomComponent> Parameters(IEnumerable<Tuple<string, ListSortDirection>> compareParameters, IEnumerable<Tuple<string, ListSortDirection>> allParameters) => new BomComponentComparer(compareParameters, allParameters);

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an
        /// IComparer&lt;IBomComponent&gt; reference such as those the static members return. Null
        /// components sort before any non-null one.
        /// </summary>
        int IComparer<IBomComponent>.Compare(IBomComponent x, IBomComponent y)
        {
            // Reference comparison: the same instance, or two nulls, compare equal.
            if (x == y)
            {
                return 0;
            }
            if (x is null)
            {
                return -1;
            }
            if (y is null)
            {
                return 1;
            }
            var result = CompareByParameters(x, y, compareParameters);
            if (result == 0 && !allParameters.NullOrNothing())
            {
                result = CompareByParameters(x, y, allParameters);
            }
            return result;
        }
        private static int CompareByParameters(IBomComponent x, IBomComponent y, IEnumerable<Tuple<string, ListSortDirection>> compareParameters)
        {
            foreach (var parameter in compareParameters)
            {
                var parameterName = parameter.Item1;
                var sortDirection = parameter.Item2;
                x.Parameters.TryGet(parameterName, out var xParameter);
                y.Parameters.TryGet(parameterName, out var yParameter);
                // Also true when both components lack the parameter, so a name missing from both
                // is skipped.
                if (xParameter == yParameter)
                {
                    continue;
                }
                if (xParameter is null)
                {
                    // A component without the parameter sorts first when ascending and last when
                    // descending.
                    return sortDirection == ListSortDirection.Ascending ? -1 : 1;
                }
                if (yParameter is null)
                {
                    return sortDirection == ListSortDirection.Ascending ? 1 : -1;
                }
                // The value comparison uses the comparer of x's parameter; descending just negates
                // its result, so 3 becomes -3.
                var comparison = ((IComparable<IBomParameter>)xParameter).CompareTo(yParameter);
                if (comparison != 0)
                {
                    return sortDirection == ListSortDirection.Ascending ? comparison : -comparison;
                }
            }
            return 0;
        }
    }
}
