/*
 * Factory that creates a segments remover bound to a given target region.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentRemover
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    public interface ISegmentRemoverFactory
    {
        ISegmentsRemover NewSegmentRemover(RegionDocumentItem target);
    }
}
