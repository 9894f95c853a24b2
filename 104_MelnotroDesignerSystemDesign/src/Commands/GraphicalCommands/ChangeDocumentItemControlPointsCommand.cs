/*
 * Moves the control points of one item's renderer and can restore them. Each call looks the
 * renderer up again through the page renderer instead of caching it. The points present just
 * before each change are snapshotted into savedControlPoints, so the opposite call can reapply
 * them.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class ChangeDocumentItemControlPointsCommand : CommandBase
    {
        public ChangeDocumentItemControlPointsCommand(DrawingDocumentItem item, ControlPointData[] newControlPoints,
            IDrawingPageRenderer drawingPageRenderer)
        {
            NewControlPoints = newControlPoints;
            Item = item;
            DrawingPageRenderer = drawingPageRenderer;
        }

        public override void Execute()
        {
            var drawingItemRenderer = DrawingPageRenderer.GetItemRenderer(Item);
            // ToArray copies the current sequence before it is overwritten. Rollback depends on
            // this snapshot, so Execute must run first.
            savedControlPoints = drawingItemRenderer.ControlPoints.ToArray();
            drawingItemRenderer.ApplyControlPointLocations(NewControlPoints);
        }

        public override void Rollback()
        {
            var drawingItemRenderer = DrawingPageRenderer.GetItemRenderer(Item);
            ControlPointData[] savedPositions = savedControlPoints;
            // This swaps rather than only restores: the points being replaced are saved again
            // before the earlier ones go back.
            savedControlPoints = drawingItemRenderer.ControlPoints.ToArray();
            drawingItemRenderer.ApplyControlPointLocations(savedPositions);
        }

        public ControlPointData[] NewControlPoints { get; set; }

        public IDrawingPageRenderer DrawingPageRenderer { get; set; }

        public DrawingDocumentItem Item { get; set; }

        private ControlPointData[] savedControlPoints;
    }
}
