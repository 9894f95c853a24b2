using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.UI.Models
{
    /// <summary>The resolve state of a thread by the names the thread view model uses (CommentThreadStatus values).</summary>
    internal static class ThreadState
    {
        public const int Resolved = CommentThreadStatus.Resolved;
        public const int Unresolved = CommentThreadStatus.Active;
    }
}
