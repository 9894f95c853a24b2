/*
 * Concrete drawing-item carrier for polylines with no members of its own.
 */
namespace Melnotro.Comments.ServerModule.IppIntegration
{
    public class CommentPolylineDrawingItemCarrier : CommentDrawingItemCarrier
    {
        public CommentPolylineDrawingItemCarrier()
        {
        }
    }
}
