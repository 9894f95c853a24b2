/*
 * An MEF-exported factory that returns a new SegmentRemover bound to the given region on every
 * call.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentRemover
{
    using System.ComponentModel.Composition;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    [Export(typeof(ISegmentRemoverFactory))]
    public class SegmentRemoverFactory : ISegmentRemoverFactory
    {
        public ISegmentsRemover NewSegmentRemover(RegionDocumentItem target)
        {
            return new SegmentRemover(target);
        }
    }
}
