/*
 * Builds a new region from mouse and keyboard input while the editing mode is Creation.
 * OnBeginEdit applies user defaults to the model, builds one segment creator per placing mode and
 * starts the selected one. Each left click confirms the pending segments and starts new ones at
 * the snapped point, while mouse moves reshape the pending segments as a preview. The model sits
 * on the page while it is drawn and is taken off in OnEndEdit. It goes back only through an
 * AddOrRemoveDocumentItemCommand, when the edit is not cancelled and has more than one node. Keys
 * cycle the placing mode, invert segments, drop the last segment or resize an arc.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentRemover;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Infrastructure.Commands.Types;
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region
{
    [Export(typeof (IDrawingItemEditor))]
    public class RegionDrawingItemCreator : RegionDrawingItemEditorBase
    {
        /// <summary>
        /// One creator per placing mode; the array position is the mode number held in
        /// currentPlacingMode, so the order built in InitSegmentsCreators defines the Shift+Space
        /// cycle.
        /// </summary>
        private ISegmentsCreator[] segmentsCreators;

        /// <summary>
        /// Reset to zero in OnBeginEdit; only the first right-button release of an edit can finish
        /// it.
        /// </summary>
        private int rightMouseClickCount;

        /// <summary>
        /// Radius steps for comma and period: the big step applies while Shift is held, the small
        /// one otherwise.
        /// </summary>
        private const double BigRadiusStep = 7;
        private const double SmallRadiusStep = 1;

        /// <summary>
        /// Offsets back from NodesCount used in OnKeyDown to find the arc segment and the segments
        /// on either side of it; with 6 nodes the arc is at index 3, the first segment at 2 and the
        /// second at 4.
        /// </summary>
        private const int SecondSegmentIndexShift = 2;
        private const int ArcSegmentIndexShift = 3;
        private const int FirstSegmentIndexShift = 4;

        [Import]
        private ISegmentsCreatorsFactory SegmentCreatorsFactory { get; set; }

        [Import]
        private ISegmentRemoverFactory SegmentRemoverFactory { get; set; }

        private ISegmentsCreator currentSegmentCreator;
        /// <summary>
        /// Not reset in OnBeginEdit, so a mode chosen with Shift+Space carries over to the next
        /// region drawn by this instance.
        /// </summary>
        private int currentPlacingMode;

        /// <summary>
        /// Cursor shown before the edit, restored in the finally block of OnEndEdit.
        /// </summary>
        private Cursor previousCursor;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            // Handles only region items in Creation mode.
            return base.CanEdit(data) && data.HasItemType(DrawingDocumentItemType.Region) && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            rightMouseClickCount = 0;

            PrimitiveDefaultsService.SetUserDefaultsToPrimitive(Model);

            InitSegmentsCreators(Model);

            // Starts the creator for the remembered mode at the default Point, (0,0); the first
            // left click confirms and restarts at the real cursor point.
            currentSegmentCreator = segmentsCreators[currentPlacingMode];
            currentSegmentCreator.BeginAddSegments(new Point());

            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        private void InitSegmentsCreators(RegionDocumentItem region)
        {
            // The array order is the placing-mode order: 0 straight, 1 orthogonal, 2 corner 45, 3
            // orthogonal arc, 4 corner 45 arc.
            segmentsCreators = new []
            {
                SegmentCreatorsFactory.NewStraightSegmentsCreator(region),
                SegmentCreatorsFactory.NewOrthogonalSegmentsCreator(region),
                SegmentCreatorsFactory.NewCorner45SegmentsCreator(region),
                SegmentCreatorsFactory.NewOrthogonalArcSegmentsCreator(region),
                SegmentCreatorsFactory.NewCorner45ArcSegmentsCreator(region)
            };
        }

        public override bool HasEditingStarted
        {
            // False when there is no model as well as when it has no nodes, because the
            // null-conditional comparison yields false on null.
            get { return Model?.NodesCount > 0; }
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                UnselectItems();

                // Drops any pending, unconfirmed segments before the model is taken off the page.
                currentSegmentCreator?.Cancel();

                EditingData.UI.Editing.HighlightedItems = null;

                // The page is read before removal so it can still receive the add command
                // afterwards.
                DrawingDocumentPage page = Model.Page;
                if (page != null)
                {
                    Model.Page.Remove(Model);
                }

                // A return here still runs the finally block, so the cursor is restored on cancel
                // too.
                if (cancel)
                {
                    return;
                }

                // A region with one node or fewer is discarded; otherwise it goes back onto the
                // page through the document's command context rather than being left there
                // directly.
                if (page != null && Model.NodesCount > 1)
                {
                    page.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(page, Model, AddOrRemoveOperation.Add));
                }
            }
            finally
            {
                EditingData.UI.MouseCursor = previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        public override bool OnRightMouseButtonUp(Point cursorLocationInWindow)
        {
            rightMouseClickCount++;

            // Only the first right-button release can end the edit, and only if drawing has
            // started by then; later releases return true and leave the edit running.
            if (HasEditingStarted && rightMouseClickCount == 1)
            {
                OnEndEdit(false);
                return false;
            }

            return true;
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);

            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                return false;
            }

            var snapPoint = GetSnapPoint(hitTestResult);

            // Exactly one node means the first point is being placed, so the model is put on the
            // clicked page now; later clicks find it already there.
            if (Model.NodesCount == 1)
            {
                hitTestResult.Page.Add(Model);
            }

            // Fixes the segments previewed so far, then starts the next ones from the snapped
            // point.
            currentSegmentCreator.Confirm();

            Point contentPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint, hitTestResult.Page.SheetProperties);
            currentSegmentCreator.BeginAddSegments(contentPoint);

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);

            // While the model is not yet on a page any page is accepted; once it is placed, moves
            // over other pages are ignored.
            if (hitTestResult.Page == null || (hitTestResult.Page != Model.Page && Model.Page != null))
            {
                return false;
            }

            DrawingSnapPrimitive  snapPoint = GetSnapPoint(hitTestResult);
            Point contentPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint, hitTestResult.Page.SheetProperties);

            // Reshapes the pending segments to follow the cursor, then tells the model to refresh.
            currentSegmentCreator.EditSegments(contentPoint);

            Model.NotifySegmentsChanged();

            return true;
        }

        public override bool OnKeyUp(Key key, Point cursorLocationInWindow)
        {
            if (currentSegmentCreator == null)
            {
                return base.OnKeyUp(key, cursorLocationInWindow);
            }

            if (SpacePressed)
            {
                DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);

                if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
                {
                    return false;
                }

                var snapPoint = GetSnapPoint(hitTestResult);
                Point contentPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint, hitTestResult.Page.SheetProperties);

                // Shift+Space cancels the old creator's pending segments and starts the next
                // creator at the cursor; with five creators, mode 4 wraps to 0.
                if (ShiftPressed)
                {
                    currentSegmentCreator.Cancel();
                    currentPlacingMode = ++currentPlacingMode % segmentsCreators.Length;
                    currentSegmentCreator = segmentsCreators[currentPlacingMode];

                    currentSegmentCreator.BeginAddSegments(contentPoint);
                }
                else
                {
                    // Space alone flips the pending segments only for creators that support
                    // inversion; others ignore it.
                    var invertibleSegmentCreator = currentSegmentCreator as IInvertibleSegmentsCreator;
                    if (invertibleSegmentCreator != null)
                    {
                        invertibleSegmentCreator.Invert();

                        currentSegmentCreator.EditSegments(contentPoint);
                        Model.NotifySegmentsChanged();
                    }
                }
            }

            if (BackSpacePressed)
            {
                // Backspace removes the last segment only while more than three nodes remain; the
                // flag is cleared either way, so one press removes at most one segment.
                if (Model.NodesCount > 3)
                {
                    var segmentRemover = SegmentRemoverFactory.NewSegmentRemover(Model);

                    segmentRemover.RemoveLastSegment();

                    Model.NotifySegmentsChanged();
                }
                BackSpacePressed = false;
            }

            // Releasing Shift clears both flags, ending any Shift+Space combination.
            if (key == Key.LeftShift || key == Key.RightShift)
            {
                ShiftPressed = false;
                SpacePressed = false;
            }

            if (key == Key.Space)
            {
                SpacePressed = false;
            }

            return base.OnKeyUp(key, cursorLocationInWindow);
        }

        public override bool OnKeyDown(Key key, Point cursorLocationInWindow)
        {
            // Radius keys apply only to TripleSegmentsCreatorBase creators; with any other creator
            // the key goes straight to the base.
            var tripleSegmentsCreatorBase = currentSegmentCreator as TripleSegmentsCreatorBase;
            if (tripleSegmentsCreatorBase == null)
            {
                return base.OnKeyDown(key, cursorLocationInWindow);
            }

            var arcBasedOrhoCreator = tripleSegmentsCreatorBase;

            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                return false;
            }

            var snapPoint = GetSnapPoint(hitTestResult);
            Point contentPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint, hitTestResult.Page.SheetProperties);

            // The arc sits three back from the node count; with 7 nodes it is index 4.
            DrawingPolySegment arcSegment = Model.GetSegmentByIndex(Model.NodesCount - ArcSegmentIndexShift);

            // Comma shrinks the radius only while it exceeds 7: radius 10 with Shift becomes 3,
            // radius 7 stays, and radius 8 with Shift becomes 1.
            if (key == Key.OemComma && arcSegment.Radius > BigRadiusStep)
            {
                arcSegment.Radius -= ShiftPressed ? BigRadiusStep : SmallRadiusStep;
            }
            else if (key == Key.OemPeriod)
            {
                var firstSegment = Model.GetSegmentByIndex(Model.NodesCount - FirstSegmentIndexShift);
                var secondSegment = Model.GetSegmentByIndex(Model.NodesCount - SecondSegmentIndexShift);

                // Period grows the radius only when the arc point's Y plus or minus the radius
                // lies within 0.0001 of the Y of the first or second segment's point; only Y
                // coordinates are compared.
                if (Math.Abs(arcSegment.Point.Y + arcSegment.Radius - firstSegment.Point.Y) < 0.0001 ||
                    Math.Abs(arcSegment.Point.Y - arcSegment.Radius - firstSegment.Point.Y) < 0.0001 ||
                    Math.Abs(arcSegment.Point.Y + arcSegment.Radius - secondSegment.Point.Y) < 0.0001 ||
                    Math.Abs(arcSegment.Point.Y - arcSegment.Radius - secondSegment.Point.Y) < 0.0001)
                {
                    arcSegment.Radius += ShiftPressed ? BigRadiusStep : SmallRadiusStep;
                }
            }

            // The adjusted radius is handed to the creator and the segments are rebuilt at the
            // cursor so the preview shows it.
            arcBasedOrhoCreator.CustomArcRadius = arcSegment.Radius;
            arcBasedOrhoCreator.EditSegments(contentPoint);
            Model.NotifySegmentsChanged();

            return base.OnKeyDown(key, cursorLocationInWindow);
        }

        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            // True when a snap primitive is found near the hit point.
            return GetSnapPoint(hitTestResult) != null;
        }
    }
}
