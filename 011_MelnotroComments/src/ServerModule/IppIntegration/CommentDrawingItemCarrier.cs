/*
 * Abstract comment carrier that adds a color and a line size for drawing items.
 */
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.IppIntegration
{
    public abstract class CommentDrawingItemCarrier : CommentCarrier
    {
        public CommentDrawingItemCarrier()
        {
        }

        public uint Color { get; set; }

        public TDrawingLineSize LineSize { get; set; }
    }
}
