/*
 * Lets view models query grid size; nullable results mean it could not be measured.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public interface IComponentsGridView
    {
        int? MeasureNumberOfVisibleRows();

        int? MeasureNumberOfItemsByWidth(double itemsWidth);

        bool? IsScrollBarVisible();
    }
}
