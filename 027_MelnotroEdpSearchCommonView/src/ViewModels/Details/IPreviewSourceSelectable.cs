/*
 * Callbacks for when the preview source changes or there is none.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public interface IPreviewSourceSelectable
    {
        void OnPreviewSourceChanged(PreviewSourceViewModel newSource);

        void OnNoPreviewSource();
    }
}
