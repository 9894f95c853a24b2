/*
 * Outcome of a completed item; each value carries a CssClass attribute naming its display style.
 */
namespace MELMELIA.AppsCommon.BusinessLayer
{
    public enum CompletedItemStatus
    {
        [CssClass("stopped")]
        Stopped = 0,
        [CssClass("passed")]
        Passed = 1,
        [CssClass("mixed")]
        Mixed = 2,
        [CssClass("failed")]
        Failed = 3,
        [CssClass("skipped")]
        Skipped = 4,
    }
}
