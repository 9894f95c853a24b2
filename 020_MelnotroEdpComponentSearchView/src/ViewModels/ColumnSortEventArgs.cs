/*
 * Carries the name of a column to sort and whether Shift was held.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ColumnSortEventArgs
    {
        public string ColumnName { get; set; }
        public bool IsShiftPressed { get; set; }

    }
}
