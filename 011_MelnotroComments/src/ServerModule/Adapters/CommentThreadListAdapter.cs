using Melnotro.Comments.Contracts.Model;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.Adapters
{
    /// <summary>Comment threads as the host's commented documents take them.</summary>
    internal static class CommentThreadListAdapter
    {
        internal static ICommentThread CommentThreadAdapterFactory(CommentThread thread) => new CommentThreadAdapter(thread);

        private class CommentThreadAdapter : ICommentThread
        {
            public CommentThreadAdapter(CommentThread thread)
            {
                Thread = thread;
            }

            public CommentThread Thread { get; }
        }
    }
}
