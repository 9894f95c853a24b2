using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.Adapters
{
    /// <summary>The comment service the module hands to other servers (GetCommentService).</summary>
    internal class CommentServiceAdapter : ICommentService
    {
    }
}
