/*
 * Row event data that adds whether the row should be expanded or collapsed.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public class RowExpandEventArgs : RowEventArgs
    {
        public bool IsExpanded { get; set; }

        public RowExpandEventArgs(int rowHandle, bool isExpanded) : base(rowHandle)
        {
            IsExpanded = isExpanded;
        }
    }
}
