using Basic;
using Rt_Basic;
using Rt_Comments.Interfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// This class is used to create rectangle for ICommentThreadGraphicalClass. Database ones should only use it in 
    /// order to work with it, as native code have proper one already, this is mainly used for C# side code as originally rectangle functions weren't available
    /// so it was easier to introduce new function on per class basis.
    /// </summary>
    internal static class CommentThreadGraphicalHelper
    {
        /// <summary>
        /// Creats a client rectangle from CommentThreads interface.
        /// </summary>
        /// <param name="commentThread">CommentThread or CommentPIN</param>
        /// <returns></returns>
        internal static TCoordRect GetAreaRect(this ICommentThreadGraphical commentThread)
        {
            // Values are copied as the interface reports them. Nothing is normalised, so Left may
            // exceed Right if the source does.
            return new TCoordRect
            {
                Left = commentThread.GetAreaLeft(),
                Top = commentThread.GetAreaTop(),
                Right = commentThread.GetAreaRight(),
                Bottom = commentThread.GetAreaBottom()
            };
        }

        /// <summary>
        /// Creats a client rectangle from CommentThreads interface.
        /// </summary>
        /// <param name="commentThread">CommentThread or CommentPIN</param>
        /// <returns></returns>
        internal static TCoordRect GetTextRect(this ICommentThreadGraphical commentThread)
        {
            // This is built the same way as the area rectangle, but from the text bounds. No
            // ordering is applied to the edges.
            return new TCoordRect
            {
                Left = commentThread.GetTextLeft(),
                Top = commentThread.GetTextTop(),
                Right = commentThread.GetTextRight(),
                Bottom = commentThread.GetTextBottom()
            };
        }
    }
}
