/*
 * Contract for adding region segments interactively. BeginAddSegments takes the starting point,
 * EditSegments takes later points, and Confirm or Cancel finish the operation.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision.SnapPoints;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.UI;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    using System.Windows;

    public interface ISegmentsCreator
    {
        void BeginAddSegments(Point point);

        void EditSegments(Point point);

        void Confirm();

        void Cancel();
    }
}
