/*
 * Abstract base for editors that draw or change region items. OnKeyDown records Shift, Space, Ctrl
 * and Backspace presses as flags for subclasses to read, then hands the key to the base editor.
 * GetSnapPoint finds the nearest enabled point snap around a hit-test point. The overridden
 * properties report that a right click ends editing, that creation starts again once it finishes,
 * and that the editor needs the grid cursor and mouse capture. This class only sets the flags to
 * true and never clears them.
 */
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region
{
    public abstract class RegionDrawingItemEditorBase : DrawingItemEditor<RegionDocumentItem>
    {
        protected bool ShiftPressed { get; set; }
        protected bool SpacePressed { get; set; }
        protected bool CtrlPressed { get; set; }
        protected bool BackSpacePressed { get; set; }

        public override bool RightMouseClickStopsEditing { get { return true; } }
        public override bool RepeatCreationAfterThisFinishes { get { return true; } }
        public override bool NeedGridCursor { get { return true; } }
        public override bool NeedsMouseCapture { get { return true; } }

        /// <summary>
        /// Several flags can be set by one call sequence because each key is checked on its own.
        /// The base call still runs for every key, so its handling and its return value are kept.
        /// </summary>
        public override bool OnKeyDown(Key key, Point cursorLocationInWindow)
        {
            if (key == Key.LeftShift || key == Key.RightShift)
            {
                ShiftPressed = true;
            }
            if (key == Key.Space)
            {
                SpacePressed = true;
            }
            if (key == Key.LeftCtrl || key == Key.RightCtrl)
            {
                CtrlPressed = true;
            }
            if (key == Key.Back)
            {
                BackSpacePressed = true;
            }

            return base.OnKeyDown(key, cursorLocationInWindow);
        }

        /// <summary>
        /// Returns null when snapping is off in the document options. Otherwise it asks the page
        /// renderer for the closest snap within SnappingDistance of the hit point.
        /// </summary>
        protected DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            var options = Model.Document.DocumentOptions;
            IDrawingItemRenderer itemRenderer;
            // The item filter skips the model being edited, so a region cannot snap to its own
            // points. The snap filter accepts only point-object snaps whose designation (vertex,
            // line center or circle center) is switched on in the options.
            var snap = hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage,
                options.SnappingDistance,
                item => !ReferenceEquals(item, Model),
                (i, s) => s.SnapType == DrawingSnapType.PointObject
                    && ((options.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.VerticeObject) ||
                        (options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter) ||
                        (options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter)),
                out itemRenderer);

            return snap;
        }
    }
}
