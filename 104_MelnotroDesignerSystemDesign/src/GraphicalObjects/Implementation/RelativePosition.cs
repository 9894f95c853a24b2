/*
 * Carries only an offset vector, which LinkedItemRelativePosition extends with anchors and
 * rotation.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using System.Windows;

    public class RelativePosition
    {
        public Vector Offset { get; set; }
    }
}
