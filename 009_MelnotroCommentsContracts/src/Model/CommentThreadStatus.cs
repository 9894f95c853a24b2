namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Values of CommentThread.Status as the comments service keeps them.
    /// </summary>
    public static class CommentThreadStatus
    {
        public const int Active = 0;
        public const int Resolved = 1;
    }
}
