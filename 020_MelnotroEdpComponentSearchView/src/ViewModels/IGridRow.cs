/*
 * Lets a row report whether it is the last in its grid.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public interface IGridRow
    {
        bool IsLastRow { get; }
    }
}
