using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.IppIntegration
{
    /// <summary>
    /// Class which can be given as a data carrier object when adding a comment.
    /// </summary>
    public abstract class CommentCarrier
    {
        /// <summary>
        /// Base type for objects passed as data carriers when a comment is added; it holds no state
        /// of its own.
        /// </summary>
        public CommentCarrier()
        {
        }
    }
}
