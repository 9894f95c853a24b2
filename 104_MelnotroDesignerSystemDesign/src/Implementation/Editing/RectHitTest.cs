/*
 * Hit test for an axis-aligned rectangle; a point lying on an edge counts as inside because
 * Rect.Contains includes its bounds.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing
{
    public sealed class RectHitTest:IHitTestable
    {
        public RectHitTest(Rect rect)
        {
            this.rect = rect;
        }

        public bool HitTest(Point point)
        {
            return rect.Contains(point);
        }

        private readonly Rect rect;
    }
}
