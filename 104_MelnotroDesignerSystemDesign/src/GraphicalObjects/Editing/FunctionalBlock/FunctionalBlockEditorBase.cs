/*
 * Holds the state and helpers shared by the functional block creator and editor. OnBeginEdit
 * stores the editing data, gets the model from the subclass's GetModel, and builds the
 * current-page specification that both subclasses check on each mouse event. Parent is the
 * enclosing module; it filters hit tests and is the origin for the model's Offset. The helpers
 * snap points to the page grid, pick nearby vertex snaps, and write a rectangle into the model's
 * size and offset.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Specifications;
using Melnotro.Designer.SystemDesign.Specifications.GraphicalObjects;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.FunctionalBlock
{
    internal abstract class FunctionalBlockEditorBase : DrawingItemEditor<FunctionalBlockDocumentItem>
    {
        /// <summary>
        /// Page most recently reached by an accepted mouse move.
        /// </summary>
        protected DrawingDocumentPage DocumentPage { get; set; }
        /// <summary>
        /// Module that contains the block. It stays null in the creator until the first click.
        /// </summary>
        protected ModuleDocumentItem Parent { get; set; }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            EditingData = data;
            Model = GetModel(data);
            // Built from the model chosen by GetModel, so GetModel runs first.
            IsCurrentPageSpec = new HitTestCurrentPageSpecification(Model);
        }

        /// <summary>
        /// Snaps to the grid of the page the model is already on, so it needs Model.Page to be set.
        /// </summary>
        protected Point GetSecondPoint(Point pointOnPage)
        {
            return GetPointOnGrid(pointOnPage, Model.Page.SheetProperties);
        }

        protected ISpecification<DrawingHitTestResult> GetSelectedModuleSpec(ModuleDocumentItem moduleItem)
        {
            // While moduleItem is null any hit passes; after that, only hits on that exact module
            // instance pass.
            return new ExpressionSpecification<DrawingHitTestResult>(item => moduleItem == null || item.DrawingItem == moduleItem);
        }

        protected DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            // Returns null when snapping is turned off in the document options.
            if (EditingData?.DocumentOptions.SnapEnabled == false)
            {
                return null;
            }

            var docOptions = EditingData.DocumentOptions;
            IDrawingItemRenderer outRenderer;
            // The model itself is skipped. Only vertex-type snaps count, and each must match a
            // designation enabled in the options: vertex, line center or circle center.
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, docOptions.SnappingDistance,
                item => !ReferenceEquals(item, Model),
                (i, s) =>
                {
                    if (s.SnapType != DrawingSnapType.Vertex)
                    {
                        return false;
                    }

                    return (docOptions.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.Vertex) ||
                           (docOptions.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter) ||
                           (docOptions.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter);
                },
                out outRenderer);
        }

        protected void SetModelGeometry(Rect newGeometry)
        {
            Model.Size = newGeometry.Size;
            // Offset is relative to the parent module's top-left corner. Example: with the parent
            // at (100,50) and a 40×20 block whose top-left is (120,70), Offset becomes (20,20).
            Model.Offset = newGeometry.TopLeft - Parent.Rect.TopLeft;
        }
    }
}
