/*
 * Start and end states of a drawing item place process; Completed has the same value as Finished.
 */
namespace Melnotro.Comments.Contracts.Events
{
    public enum DrawingItemPlaceProcessStatus
    {
        Started,
        Finished,
        Completed = Finished
    }
}
