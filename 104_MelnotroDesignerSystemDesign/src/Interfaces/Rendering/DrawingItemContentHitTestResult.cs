/*
 * Carries one point, ContentPoint, as a drawing item's content hit-test result.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    public class DrawingItemContentHitTestResult
    {
        public Point ContentPoint { get; set; }
    }
}
