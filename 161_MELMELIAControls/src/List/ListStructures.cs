namespace MELMELIA.Controls.List
{

    /// <summary>
    /// Visual state of a column header.
    /// </summary>
    public enum ColumnStates
    {
        csNone,
        csPressed,
        csHot
    }

    /// <summary>
    /// Part of the list control that a point falls in.
    /// </summary>
    public enum GLListRegion
    {
        header,
        client,
        nonclient
    }

    /// <summary>
    /// Current mouse interaction mode of the list control.
    /// </summary>
    public enum ListStates
    {
        stateNone,
        stateSelecting,
        stateColumnSelect,
        stateColumnResizing
    }

    /// <summary>
    /// Whether hovering has begun or ended.
    /// </summary>
    public enum HoverTypes
    {
        HoverStart,
        HoverEnd
    }

    /// <summary>
    /// Drawing style for the list control.
    /// </summary>
    public enum GLControlStyles
    {
        Normal,
        SuperFlat,
        XP
    }

    /// <summary>
    /// How grid lines are drawn.
    /// </summary>
    public enum GLGridLineStyles
    {
        gridNone,
        gridDashed,
        gridSolid
    }

    /// <summary>
    /// Specifies the grid lines for the whole listview control.
    /// </summary>
    public enum GLGridLines
    {
        /// <summary>
        /// Vertical and horizontal grid lines
        /// </summary>
        gridBoth,
        /// <summary>
        /// Vertical grid lines
        /// </summary>
        gridVertical,
        /// <summary>
        /// Horizontal grid lines
        /// </summary>
        gridHorizontal
    }

    /// <summary>
    /// The type of grids used for the whole listview control.
    /// </summary>
    public enum GLGridTypes
    {
        /// <summary>
        /// The grid lines are always drawn.
        /// </summary>
        gridNormal,
        /// <summary>
        /// The grid lines are drawn when there's an item.
        /// </summary>
        gridOnExists
    }

    /// <summary>
    /// Specifies the direction of the sort order applied to a column.
    /// </summary>
    public enum SortDirections
    {
        /// <summary>
        /// Specifies sort ascending.
        /// </summary>
        SortAscending,
        /// <summary>
        /// Specifies reverse sort ascending.
        /// </summary>
        SortDescending
    }

}
