/*
 * Data object for polyline drawing items. It inherits color, line size and the command methods,
 * and fixes its object ID at 1.
 */
using Melnotro.Designer.InteractiveProperties.Contracts;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.IppIntegration
{
    internal class CommentPolylineDrawingItemDataObject : CommentDrawingItemDataObject<ICommentPolylineDrawingItemCarrier>
    {
        public CommentPolylineDrawingItemDataObject(ICommentPolylineDrawingItemCarrier parentObject) : base(parentObject)
        {
        }

        /// <summary>
        /// Constant for every instance of this type.
        /// </summary>
        public override int ObjectId => 1;
    }
}
