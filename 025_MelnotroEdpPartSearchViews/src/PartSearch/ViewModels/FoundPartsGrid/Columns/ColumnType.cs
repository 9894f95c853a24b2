/*
 * Kinds of columns the found-parts grid can show, from image to model.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.Columns
{
    public enum ColumnType
    {
        Image,
        PartNumber,
        Description,
        Category,
        SupplySummary,
        Parameter,
        Model
    }
}
