/*
 * Contract for removing the last segment from its target.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentRemover
{
    public interface ISegmentsRemover
    {
        void RemoveLastSegment();
    }
}
