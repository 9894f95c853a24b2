/*
 * Internal contract for a segment creator that supports an Invert operation.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    interface IInvertibleSegmentsCreator
    {
        void Invert();
    }
}
