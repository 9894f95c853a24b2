/*
 * An MEF-exported factory with one method per drawing mode. It offers a single straight line, two
 * orthogonal lines, an axis leg plus a 45-degree leg, and arc-cornered versions of the last two.
 * Each call returns a new creator bound to the given region, so separate gestures never share
 * segment state.
 */
using System.ComponentModel.Composition;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    [Export(typeof(ISegmentsCreatorsFactory))]
    public class SegmentsCreatorsFactory : ISegmentsCreatorsFactory
    {
        public ISegmentsCreator NewStraightSegmentsCreator(RegionDocumentItem target)
        {
            return new SingleStraightSegmentCreator(target);
        }

        public ISegmentsCreator NewOrthogonalSegmentsCreator(RegionDocumentItem target)
        {
            return new OrthogonalSegmentsCreator(target);
        }

        public ISegmentsCreator NewCorner45SegmentsCreator(RegionDocumentItem target)
        {
            return new Corner45SegmentsCreator(target);
        }

        public ISegmentsCreator NewOrthogonalArcSegmentsCreator(RegionDocumentItem target)
        {
            return new OrthogonalArcSegmentsCreator(target);
        }

        public ISegmentsCreator NewCorner45ArcSegmentsCreator(RegionDocumentItem target)
        {
            return new Corner45ArcSegmentsCreator(target);
        }
    }
}
