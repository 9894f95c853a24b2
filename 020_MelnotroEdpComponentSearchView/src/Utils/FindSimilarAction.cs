/*
 * Distinguishes opening the find-similar dialog from applying it directly.
 */
namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public enum FindSimilarAction
    {
        OpenDialog,
        Apply
    }
}
