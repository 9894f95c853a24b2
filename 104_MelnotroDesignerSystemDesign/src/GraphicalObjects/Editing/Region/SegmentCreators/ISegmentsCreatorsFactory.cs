/*
 * Factory that produces segment creators bound to a target region, one for each mode: straight,
 * orthogonal, Corner45, and the orthogonal and Corner45 arc variants.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    public interface ISegmentsCreatorsFactory
    {
        ISegmentsCreator NewStraightSegmentsCreator(RegionDocumentItem target);

        ISegmentsCreator NewOrthogonalSegmentsCreator(RegionDocumentItem target);

        ISegmentsCreator NewCorner45SegmentsCreator(RegionDocumentItem target);

        ISegmentsCreator NewOrthogonalArcSegmentsCreator(RegionDocumentItem target);

        ISegmentsCreator NewCorner45ArcSegmentsCreator(RegionDocumentItem target);
    }
}
