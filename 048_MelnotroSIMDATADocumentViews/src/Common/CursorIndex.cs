namespace Melnotro.SimData.DocumentViews.Common {
    /// <summary>
    /// Enum to identify each cursor at a fixed index.
    /// </summary>
    internal enum CursorIndex {
        /// <summary>
        /// Values are fixed so each cursor can be used as a stable index.
        /// </summary>
        A = 0,
        B = 1
    };
}
