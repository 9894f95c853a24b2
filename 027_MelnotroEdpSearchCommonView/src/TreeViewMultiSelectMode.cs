namespace Melnotro.Edp.Search.Common.View
{
    public enum TreeViewMultiSelectMode
    {
        /// <summary>
        /// Any picking modifications are allowed (from all branches).
        /// </summary>
        All,

        /// <summary>
        /// Multi-selection is allowed only within items of the same parent.
        /// </summary>
        OnSameLevelOnly
    }
}
