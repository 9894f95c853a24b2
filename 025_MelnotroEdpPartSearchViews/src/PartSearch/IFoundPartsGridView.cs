/*
 * A view that subscribes to row events from a grid event source.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public interface IFoundPartsGridView
    {
        void Subscribe(IGridEventSource eventSource);
    }
}
