namespace Melnotro.Comments.ServerModule.DocumentComments
{
    /// <summary>State of the comments a document keeps locally (not yet posted).</summary>
    internal class LocalDocumentCommentsState
    {
    }

    /// <summary>State of the posted comments shown on a document.</summary>
    internal class CommentsState
    {
    }
}
