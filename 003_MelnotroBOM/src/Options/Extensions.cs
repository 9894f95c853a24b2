using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.BOM.Options
{
    /// <summary>
    /// Extension methods for the bom options
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Converts the visible order into an ascending sort order
        /// </summary>
        public static IEnumerable<Tuple<string, ListSortDirection>> AsSortOrder(this IBomVisibleOrderOption visibleOrder) => visibleOrder.Select(item => Tuple.Create(item.Item1, ListSortDirection.Ascending));

        /// <summary>
        /// Gets the options as persistable state
        /// </summary>
        public static IPersistState AsPersistState(this IBomManagerOptions options) => (IPersistState)options;

        /// <summary>
        /// Converts the group order into group parameters
        /// </summary>
        public static IBomGroupParametersOption ToGroupParameters(this IBomGroupOrderOption groupOrder)
            => new GroupParametersOption(groupOrder.Select(column => Tuple.Create(column.Item1, column.Item2 ? BomGroupParameterState.Checked : BomGroupParameterState.Unchecked)));
    }
}
