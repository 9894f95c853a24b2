/*
 * Three states of a thread: up to date, selected, or unread.
 */
namespace Melnotro.Comments.UI.Models
{
    public enum ThreadStatus
    {
        UpToDate,
        Selected,
        Unread,
    }
}
