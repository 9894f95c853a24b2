/*
 * Grid row marker whose IsLastRow is always true, identifying the trailing row.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class LastRowViewModel : IGridRow
    {
        public bool IsLastRow { get { return true; } }
    }
}
