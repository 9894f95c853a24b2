/*
 * Loading stages: parts load started, parts load finished, supplier links load finished.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
    public enum WorkingState
    {
        StartLoadParts,
        FinishLoadParts,
        FinishLoadSupplierLinks
    }
}
