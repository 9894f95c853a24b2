/*
 * Lifecycle contract for an interactive drawing tool. The tool can be started, ended, cancelled or
 * released, and it reports whether anything changed. GetResult returns the outcome as a
 * DrawingToolResult. The interface itself does not fix an order for these calls.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision.SnapPoints;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Maneuvering;
using Melnotro.Designer.SystemDesign.UI;
using Melnotro.Designer.SystemDesign.UI.GridOptions;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Infrastructure.Log;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    public interface IDrawingTool
    {
        void CancelTool();

        void EndTool();

        DrawingToolResult GetResult();

        void ReleaseTool();

        void StartTool();

        bool IsChanged { get; }
    }
}
