/*
 * Shared logic for the entry editors: finding the module side nearest the cursor, picking that
 * side's center snap, and turning the snap into a location for the entry. GetSnapSideCenterPoint
 * measures the cursor's distance to each side through the math service, maps the nearest side to a
 * snap id, and asks the page renderer for the closest snap with that id on the parent.
 * GetDockSideBySnapId maps the id back to a Dock. GetLocationBySnapPoint moves the snap toward the
 * grid-aligned cursor along that side and shifts it by the entry's rendered size.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.ModuleEntry
{
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
    using Melnotro.Designer.SystemDesign.Interfaces.Math;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    internal abstract class ModuleEntryEditorBase : DrawingItemEditor<ModuleEntryDocumentItem>
    {
        [Import]
        private IMathService mathService;

        /// <summary>
        /// Page the editor is currently working on; subclasses set it from each hit test.
        /// </summary>
        protected DrawingDocumentPage DocumentPage { get; set; }

        public override bool RightMouseClickStopsEditing => true;
        
        /// <summary>
        /// Inverse of GetSpapIdByDocSide; any other id, including the default that
        /// GetSpapIdByDocSide returns for a null side, throws ArgumentException.
        /// </summary>
        protected Dock GetDockSideBySnapId(string snapId)
        {
            if (snapId == "MidLeft")
            {
                return Dock.Left;
            }
            else if (snapId == "MidTop")
            {
                return Dock.Top;
            }
            else if (snapId == "MidBottom")
            {
                return Dock.Bottom;
            }
            else if (snapId == "MidRight")
            {
                return Dock.Right;
            }

            throw new ArgumentException("Unknown span id " + snapId);
        }

        protected Point GetLocationBySnapPoint(
            DrawingHitTestResult hitTestResult,
            DrawingSnapPrimitive snapSideCenterPoint,
            Dock dockSideId,
            bool isHighlightSnaps = false)
        {
            // The grid-aligned cursor position decides where along the side the entry goes.
            var pointOnGrid = GetPointOnGrid(
                hitTestResult.PointOnPage,
                hitTestResult.Page.SheetProperties);

            Point proposedLocation;
            // On top and bottom sides, Points[0] is offset horizontally toward the grid X, and the
            // copy is shifted back by half the vertical entry width. On left and right sides, it
            // is offset vertically toward the grid Y and shifted by half the horizontal entry
            // height.
            if (dockSideId == Dock.Bottom || dockSideId == Dock.Top)
            {
                snapSideCenterPoint.Points[0].Offset(pointOnGrid.X - snapSideCenterPoint.Points[0].X, 0);
                proposedLocation = snapSideCenterPoint.Points.First();
                proposedLocation.Offset(-RenderingDefaults.ModuleEntry.VerticalSize.Width / 2, 0);
            }
            else
            {
                snapSideCenterPoint.Points[0].Offset(0, pointOnGrid.Y - snapSideCenterPoint.Points[0].Y);
                proposedLocation = snapSideCenterPoint.Points.First();
                proposedLocation.Offset(0, -RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2);
            }

            if (isHighlightSnaps)
            {
                SnapHighlightingService.HighlightSnaps(
                    this.EditingData.UI.Editing,
                    hitTestResult.Page,
                    snapSideCenterPoint);
            }

            // Left and Top locations are pushed back by the entry's full width or height; for
            // example, a Left snap at x 10 with width 20 gives x -10, so the entry ends at the
            // edge. Right and Bottom locations start at the snap point.
            if (dockSideId == Dock.Left)
            {
                proposedLocation.Offset(-RenderingDefaults.ModuleEntry.HorizontalSize.Width, 0);
            }
            else if (dockSideId == Dock.Top)
            {
                proposedLocation.Offset(0, -RenderingDefaults.ModuleEntry.VerticalSize.Height);
            }

            return proposedLocation;
        }

        protected DrawingSnapPrimitive GetSnapSideCenterPoint(
            DrawingHitTestResult hitTestResult,
            DrawingDocumentItem parent)
        {
            DrawingDocumentOptions options = hitTestResult.Document.DocumentOptions;
            var parentRect = parent.GetBounds();
            var dockSide = GetNearestDockSide(hitTestResult, parentRect);
            var snapId = GetSpapIdByDocSide(dockSide);

            // The search radius is the larger of the snapping distance and half the module's
            // longer side; for example, distance 10 and a 200 by 80 module give 100. The filter
            // keeps only the parent, never the model itself, and only the snap with the chosen id.
            return hitTestResult.PageRenderer.GetClosestSnap(
                hitTestResult.PointOnPage,
                Math.Max(options.SnappingDistance, Math.Max(parentRect.Width, parentRect.Height) / 2),
                item => !ReferenceEquals(item, this.Model) && ReferenceEquals(item, parent),
                (i, s) => s.Id == snapId);
        }

        /// <summary>
        /// Returns the distance from the point to the segment that forms the given side; Dock
        /// values not listed return MaxValue, so they never win.
        /// </summary>
        private double GetDistanceToDockLine(Dock dockSide, Point point, Rect moduleRect)
        {
            switch (dockSide)
            {
                case Dock.Left:
                    return this.mathService.DistanceToLineSegment(
                        point, 
                        moduleRect.TopLeft,
                        moduleRect.BottomLeft);
                case Dock.Top:
                    return this.mathService.DistanceToLineSegment(
                        point, 
                        moduleRect.TopLeft,
                        moduleRect.TopRight);
                case Dock.Right:
                    return this.mathService.DistanceToLineSegment(
                        point,
                        moduleRect.TopRight,
                        moduleRect.BottomRight);
                case Dock.Bottom:
                    return this.mathService.DistanceToLineSegment(
                        point,
                        moduleRect.BottomLeft,
                        moduleRect.BottomRight);
                default: return double.MaxValue;
            }
        }

        /// <summary>
        /// Keeps the first strictly smaller distance, so on ties, such as at a corner, the earlier
        /// enum value wins. The result is null only if every distance is MaxValue.
        /// </summary>
        private Dock? GetNearestDockSide(DrawingHitTestResult hitTestResult, Rect rect)
        {
            Dock? dockSide = null;
            double distance = double.MaxValue;
            foreach (Dock side in Enum.GetValues(typeof(Dock)))
            {
                var dist = GetDistanceToDockLine(side, hitTestResult.PointOnPage, rect);
                if (dist < distance)
                {
                    distance = dist;
                    dockSide = side;
                }
            }

            return dockSide;
        }

        private string GetSpapIdByDocSide(Dock? dockSide)
        {
            switch (dockSide)
            {
                case Dock.Left:
                    return "MidLeft";
                case Dock.Top:
                    return "MidTop";
                case Dock.Bottom:
                    return "MidBottom";
                case Dock.Right:
                    return "MidRight";
                default: return string.Empty;
            }
        }
    }
}
