namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters
{
    /// <summary>
    /// Item-count thresholds used by the filter controls.
    /// </summary>
    public class FilterConstants
    {
        /// <summary>
        /// Count to show the control when collapsed.
        /// </summary>
        public const int CollapsedVisibleItemsCount = 8;

        /// <summary>
        /// Count to enable ToggleButtons. If filter items count less than this value then ToggleButtons disabled.
        /// </summary>
        public const int ToggleButtonsItemsCount = 4;
    }
}
