using System.Collections.Generic;

namespace Melnotro.Edp.ComponentSearch.View.CustomControl
{
    /// <summary>
    /// Holds collapsed/expanded state of a grouping row and of its child grouping rows.
    /// </summary>
    public class GridGroupingRowInfo
    {
        public GridGroupingRowInfo()
        {
            Children = new List<GridGroupingRowInfo>();
        }

        /// <summary>
        /// Restoring matches group rows by calling Equals on this value, so it must not be null
        /// once the state has been saved.
        /// </summary>
        public object Value { get; set; }

        public bool IsExpanded { get; set; }

        /// <summary>
        /// Only grouping rows are stored here, and the nesting follows the grid's group levels.
        /// </summary>
        public List<GridGroupingRowInfo> Children { get; private set; }
    }
}
