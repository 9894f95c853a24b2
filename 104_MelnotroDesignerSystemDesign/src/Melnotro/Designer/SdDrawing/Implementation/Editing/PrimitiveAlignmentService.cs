/*
 * Computes alignment guide lines and snapping offsets for items on a drawing page. Each query gets
 * the document UI and page renderer through drawingDocumentUiService, asks item renderers for
 * their alignment points, and turns those points into horizontal and vertical AlignmentLine
 * segments. CombineLines then merges them so each orientation, coordinate and alignment type
 * leaves one line. The drawing queries link a moving point, primitive or group to the points of
 * other eligible items. The snapping queries compare the moving entity's full-sheet lines with
 * those of other eligible items and report the smallest offset on each axis within the snapping
 * distance; groups are first reduced to the four corners of their bounding box by CombinePoints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;

namespace Melnotro.Designer.SdDrawing.Implementation.Editing
{

    using Math = System.Math;
    /// <summary>
    /// Exported through MEF as IPrimitiveAlignmentService, and the two [Import] fields below are
    /// filled by the composition container. If the class is created with new, both fields stay null
    /// because nothing else assigns them.
    /// </summary>
    [Export(typeof(IPrimitiveAlignmentService))]
    internal class PrimitiveAlignmentService : IPrimitiveAlignmentService
    {
        #region Private fields

        /// <summary>
        /// Tolerance passed to mathService.AreCloseToEqual when deciding whether two coordinates
        /// match. It decides both which point pairs form guide segments and whether a line counts
        /// as horizontal or vertical.
        /// </summary>
        private const double Epsilon = 0.00000001;
        /// <summary>
        /// Message of the exception raised when a line is neither horizontal nor vertical within
        /// Epsilon; CombineLines and the three snapping loops raise it.
        /// </summary>
        private const string NonOrientedLineEncountered = "Snapping: Non-oriented line encountered";

        /// <summary>
        /// Supplies the per-document UI from which page and item renderers are obtained; each
        /// Get... line query returns null when it yields no UI.
        /// </summary>
        [Import]
        private IDrawingDocumentUiService drawingDocumentUiService;

        /// <summary>
        /// Used only for the tolerance comparisons in GetAlignmentLines, IsHorizontalLine and
        /// IsVerticalLine.
        /// </summary>
        [Import]
        private IMathService mathService;

        #endregion //Private fields


        #region Public methods

        /// <summary>
        /// Shifts every entity line by the incoming delta, then checks each pair with equal
        /// AlignmentType for the closest horizontal and vertical match within snappingDistance.
        /// delta is both input and output. On return it holds entity coordinate minus surrounding
        /// coordinate for the nearest match on each axis, or 0 on an axis without a match, so the
        /// incoming offset is not kept. Returns true when either axis matched.
        /// </summary>
        public bool AreAlignmentLinesWithingSnappingRange(IEnumerable<AlignmentLine> entityLines, IEnumerable<AlignmentLine> surroundingLines, double snappingDistance, ref Vector delta)
        {
            double deltaX = 0;
            double deltaY = 0;

            bool verticalLineEncountered = false;
            bool horizontalLineEncountered = false;

            // The shift mutates the line objects themselves, so it only affects the comparisons
            // below if enumerating entityLines again yields the same instances, as a materialized
            // collection does; a caller holding these lines also sees them moved.
            foreach (var entityLine in entityLines)
            {
                entityLine.StartPoint += delta;
                entityLine.EndPoint += delta;
            }

            foreach (var surroundingLine in surroundingLines)
            {
                foreach (var entityLine in entityLines)
                {
                    if (surroundingLine.AlignmentType == entityLine.AlignmentType)
                    {
                        // The surrounding line's orientation picks the axis. A zero-length line
                        // passes both tests and is handled as horizontal because this check comes
                        // first.
                        if (IsHorizontalLine(surroundingLine))
                        {
                            // Horizontal lines are compared by Y only. Example: an entity at y=105
                            // against surrounding lines at y=100 and y=103, with snappingDistance
                            // 10, gives 5 and then 2; the smaller magnitude wins, so deltaY ends
                            // as 2.
                            var currentDeltaY = entityLine.StartPoint.Y - surroundingLine.StartPoint.Y;

                            if (IsHorizontalLine(entityLine) && Math.Abs(currentDeltaY) <= snappingDistance)
                            {
                                // The first match is taken as it is; later ones replace it only
                                // when strictly closer, so ties keep the earlier line in
                                // enumeration order.
                                if (!horizontalLineEncountered)
                                {
                                    deltaY = currentDeltaY;
                                }
                                else
                                {
                                    deltaY = Math.Abs(currentDeltaY) < Math.Abs(deltaY) ? currentDeltaY : deltaY;
                                }

                                horizontalLineEncountered = true;
                            }
                        }
                        else if (IsVerticalLine(surroundingLine))
                        {
                            var currentDeltaX = entityLine.StartPoint.X - surroundingLine.StartPoint.X;

                            // An entity line that is not vertical is skipped silently here; only a
                            // non-oriented surrounding line throws.
                            if (IsVerticalLine(entityLine) && Math.Abs(currentDeltaX) <= snappingDistance)
                            {
                                if (!verticalLineEncountered)
                                {
                                    deltaX = currentDeltaX;
                                }
                                else
                                {
                                    deltaX = Math.Abs(currentDeltaX) < Math.Abs(deltaX) ? currentDeltaX : deltaX;
                                }

                                verticalLineEncountered = true;
                            }
                        }
                        else
                        {
                            // Raised only when at least one entity line shares the offending
                            // surrounding line's AlignmentType, since the orientation tests sit
                            // inside the type check.
                            throw new Exception(NonOrientedLineEncountered);
                        }
                    }
                }
            }

            // deltaX and deltaY are only written on a match, so an axis with no match yields 0.
            delta = new Vector(verticalLineEncountered ? deltaX : 0, horizontalLineEncountered ? deltaY : 0);

            return verticalLineEncountered || horizontalLineEncountered;
        }

        /// <summary>
        /// Finds guide segments between a single point and the alignment points of each selectable
        /// item whose type needs guides. The point is given the Edge type, so only Edge points of
        /// other items can pair with it. Returns null when the document has no UI or the page no
        /// renderer; otherwise it returns a merged set, which may be empty.
        /// </summary>
        public IEnumerable<AlignmentLine> GetActualAlignmentLinesForPointOnPageForDrawing(Point point, DrawingDocumentPage page)
        {
            var documentUi = this.drawingDocumentUiService.GetDocumentUi(page.Document);

            if (documentUi != null)
            {
                var renderer = documentUi.GetPageRenderer(page);

                if (renderer != null)
                {
                    var movingPoints = new[]
                    {
                        new AlignmentPoint
                        {
                            AlignmentType = AlignmentType.Edge,
                            Point = point
                        }
                    };

                    var outputLines = new List<AlignmentLine>();

                    foreach (var item in page.Items)
                    {
                        if (item.Selectable && this.IsAlignmentLinesDrawingNeeded(item))
                        {
                            var secondaryPoints = renderer.GetItemRenderer(item).GetAlignmentPoints();

                            if (secondaryPoints != null)
                            {
                                // Each pairing that shares X or Y within Epsilon yields a segment
                                // from the point to the item's point. CombineLines later fuses
                                // segments on the same coordinate into one line spanning all of
                                // them.
                                outputLines.AddRange(this.GetAlignmentLines(movingPoints, secondaryPoints));
                            }
                        }
                    }

                    // Example: point (50,10) with items having Edge points (50,40) and (50,90)
                    // gives two vertical segments at x=50, which merge into one running from y=10
                    // to y=90.
                    return this.CombineLines(outputLines);
                }
            }

            return null;
        }

        /// <summary>
        /// Like the point variant, but the moving points come from the primitive's own renderer and
        /// keep their alignment types, and the primitive itself is excluded by reference. Returns
        /// null when the UI, the page renderer, the item renderer or its point array is missing.
        /// </summary>
        public IEnumerable<AlignmentLine> GetActualAlignmentLinesForPrimitiveForDrawing(DrawingDocumentItem primitive)
        {
            var documentUi = this.drawingDocumentUiService.GetDocumentUi(primitive.Document);

            if (documentUi != null)
            {
                var pageRenderer = documentUi.GetPageRenderer(primitive.Page);

                if (pageRenderer != null)
                {
                    var itemRenderer = pageRenderer.GetItemRenderer(primitive);

                    if (itemRenderer != null)
                    {
                        var movingPoints = itemRenderer.GetAlignmentPoints();

                        var outputLines = new List<AlignmentLine>();

                        if (movingPoints != null)
                        {
                            foreach (var item in primitive.Page.Items)
                            {
                                if (item != primitive && item.Selectable && this.IsAlignmentLinesDrawingNeeded(item))
                                {
                                    var secondaryPoints = pageRenderer.GetItemRenderer(item).GetAlignmentPoints();

                                    if (secondaryPoints != null)
                                    {
                                        outputLines.AddRange(this.GetAlignmentLines(movingPoints, secondaryPoints));
                                    }
                                }
                            }

                            return this.CombineLines(outputLines);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Group form: the members' alignment points are pooled and reduced to the four Edge
        /// corners of their bounding box, so guides link only the group's outer corners to other
        /// items. Document, renderer and page all come from the first member. Returns null when
        /// primitives.IsNullOrEmpty() holds, when the UI or renderer is missing, or when no member
        /// yields any points.
        /// </summary>
        public IEnumerable<AlignmentLine> GetActualAlignmentLinesForPrimitiveGroupForDrawing(DrawingDocumentItem[] primitives)
        {
            if (primitives.IsNullOrEmpty())
            {
                return null;
            }

            var firstItem = primitives.FirstOrDefault();
            var documentUi = this.drawingDocumentUiService.GetDocumentUi(firstItem.Document);

            if (documentUi != null)
            {
                var pageRenderer = documentUi.GetPageRenderer(firstItem.Page);

                if (pageRenderer != null)
                {
                    var movingPoints = new AlignmentPoint[0];

                    foreach (var primitive in primitives)
                    {
                        var itemRenderer = pageRenderer.GetItemRenderer(primitive);

                        if (itemRenderer != null)
                        {
                            // Union drops duplicates under AlignmentPoint's equality, a null point
                            // array counts as empty, and members without a renderer are skipped.
                            movingPoints = movingPoints.Union(itemRenderer.GetAlignmentPoints() ?? new AlignmentPoint[0]).ToArray();
                        }
                    }

                    if (!movingPoints.IsNullOrEmpty())
                    {
                        var outputLines = new List<AlignmentLine>();

                        // Member point types are discarded here, because CombinePoints always
                        // returns Edge corners.
                        var combinedMovingPoints = this.CombinePoints(movingPoints);

                        if (combinedMovingPoints != null)
                        {
                            foreach (var item in firstItem.Page.Items)
                            {
                                // FirstOrDefault returns the item itself when it is a member and
                                // null otherwise, so this excludes every group member, not just
                                // the first one.
                                if (item != primitives.FirstOrDefault(p => p == item) && item.Selectable && this.IsAlignmentLinesDrawingNeeded(item))
                                {
                                    var secondaryPoints = pageRenderer.GetItemRenderer(item).GetAlignmentPoints();

                                    if (secondaryPoints != null)
                                    {
                                        outputLines.AddRange(this.GetAlignmentLines(combinedMovingPoints, secondaryPoints));
                                    }
                                }
                            }

                            return this.CombineLines(outputLines);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// For every alignment point of each selectable item that needs guides and passes
        /// checkPrimitiveFunction, builds one full-height vertical line and one full-width
        /// horizontal line across the sheet. A null checkPrimitiveFunction accepts every item.
        /// Returns null without a document UI or page renderer.
        /// </summary>
        public IEnumerable<AlignmentLine> GetAllPossibleAlignmentLinesOnPage(DrawingDocumentPage page, Func<DrawingDocumentItem, bool> checkPrimitiveFunction)
        {
            var documentUi = this.drawingDocumentUiService.GetDocumentUi(page.Document);

            if (documentUi != null)
            {
                var pageRenderer = documentUi.GetPageRenderer(page);

                if (pageRenderer != null)
                {
                    var lines = new List<AlignmentLine>();

                    foreach (var item in page.Items)
                    {
                        if (item.Selectable && this.IsAlignmentLinesDrawingNeeded(item))
                        {
                            if (checkPrimitiveFunction == null || checkPrimitiveFunction(item))
                            {
                                var renderer = pageRenderer.GetItemRenderer(item);

                                var points = renderer.GetAlignmentPoints();

                                if (points != null)
                                {
                                    foreach (var point in points)
                                    {
                                        // Lines run from 0 to the sheet height or width, so lines
                                        // from different items at the same coordinate and type are
                                        // identical and merge into one in CombineLines.
                                        lines.Add(new AlignmentLine
                                        {
                                            AlignmentType = point.AlignmentType,
                                            StartPoint = new Point(point.Point.X, 0),
                                            EndPoint = new Point(point.Point.X, page.SheetProperties.Size.Height),
                                        });

                                        lines.Add(new AlignmentLine
                                        {
                                            AlignmentType = point.AlignmentType,
                                            StartPoint = new Point(0, point.Point.Y),
                                            EndPoint = new Point(page.SheetProperties.Size.Width, point.Point.Y),
                                        });
                                    }
                                }
                            }
                        }
                    }

                    // Example: two items each with an Edge point at x=50 produce two identical
                    // vertical lines that become a single line at x=50.
                    return this.CombineLines(lines);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds full-sheet cross lines through each of one item's alignment points, merged by
        /// coordinate and type. IsPrimitiveInSnappingZone uses them as the moving side. Returns
        /// null without a UI or renderer.
        /// </summary>
        public IEnumerable<AlignmentLine> GetOwnAlignmentLinesForPrimitive(DrawingDocumentItem item)
        {
            var documentUi = this.drawingDocumentUiService.GetDocumentUi(item.Document);

            if (documentUi != null)
            {
                var renderer = documentUi.GetPageRenderer(item.Page);

                if (renderer != null)
                {
                    var lines = new List<AlignmentLine>();

                    var points = renderer.GetItemRenderer(item).GetAlignmentPoints();

                    if (points != null)
                    {
                        foreach (var point in points)
                        {
                            lines.Add(new AlignmentLine
                            {
                                AlignmentType = point.AlignmentType,
                                StartPoint = new Point(point.Point.X, 0),
                                EndPoint = new Point(point.Point.X, item.Page.SheetProperties.Size.Height),
                            });

                            lines.Add(new AlignmentLine
                            {
                                AlignmentType = point.AlignmentType,
                                StartPoint = new Point(0, point.Point.Y),
                                EndPoint = new Point(item.Page.SheetProperties.Size.Width, point.Point.Y),
                            });
                        }
                    }

                    return this.CombineLines(lines);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds cross lines for a group through the four corners of the members' combined
        /// bounding box. Example: points spanning (10,20) to (60,80) give vertical lines at x=10
        /// and x=60 and horizontal lines at y=20 and y=80, four lines after merging. Returns null
        /// for an empty array, a missing UI or renderer, or no points at all.
        /// </summary>
        public IEnumerable<AlignmentLine> GetOwnAlignmentLinesForPrimitiveGroup(DrawingDocumentItem[] items)
        {
            var firstItem = items.FirstOrDefault();

            if (firstItem == null)
            {
                return null;
            }

            var documentUi = this.drawingDocumentUiService.GetDocumentUi(firstItem.Document);

            if (documentUi != null)
            {
                var outputLines = new List<AlignmentLine>();

                var points = new AlignmentPoint[0];

                var renderer = documentUi.GetPageRenderer(firstItem.Page);

                if (renderer != null)
                {
                    foreach (var item in items)
                    {
                        var itemRenderer = renderer.GetItemRenderer(item);

                        if (itemRenderer != null)
                        {
                            points = points.Union(itemRenderer.GetAlignmentPoints() ?? new AlignmentPoint[0]).ToArray();
                        }
                    }

                    // CombinePoints returns null when the pooled array is empty, and the method
                    // then returns null as well.
                    var combinedPoints = this.CombinePoints(points);

                    if (combinedPoints != null)
                    {
                        foreach (var point in combinedPoints)
                        {
                            outputLines.Add(new AlignmentLine
                            {
                                AlignmentType = point.AlignmentType,
                                StartPoint = new Point(point.Point.X, 0),
                                EndPoint = new Point(point.Point.X, firstItem.Page.SheetProperties.Size.Height),
                            });

                            outputLines.Add(new AlignmentLine
                            {
                                AlignmentType = point.AlignmentType,
                                StartPoint = new Point(0, point.Point.Y),
                                EndPoint = new Point(firstItem.Page.SheetProperties.Size.Width, point.Point.Y),
                            });
                        }

                        return this.CombineLines(outputLines);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Constant snapping distance; it does not depend on any argument or state.
        /// </summary>
        public double GetSnappingDistance()
        {
            return 10;
        }

        /// <summary>
        /// Decides which item types take part in guides and snapping: the listed types are included
        /// and Callout and LinkedProperty are left out. Any other value throws, so a new
        /// DrawingDocumentItemType member must be added here before pages containing a selectable
        /// item of that type can be scanned.
        /// </summary>
        public bool IsAlignmentLinesDrawingNeeded(DrawingDocumentItem primitive)
        {
            switch (primitive.ItemType)
            {
                case DrawingDocumentItemType.Line:
                case DrawingDocumentItemType.Note:
                case DrawingDocumentItemType.Rectangle:
                case DrawingDocumentItemType.Circle:
                case DrawingDocumentItemType.Text:
                case DrawingDocumentItemType.Picture:
                case DrawingDocumentItemType.Module:
                case DrawingDocumentItemType.ModuleEntry:
                case DrawingDocumentItemType.Connection:
                case DrawingDocumentItemType.ConnectionPoint:
                case DrawingDocumentItemType.PowerPort:
                case DrawingDocumentItemType.FunctionalBlock:
                case DrawingDocumentItemType.Arc:
                case DrawingDocumentItemType.Arc3:
                case DrawingDocumentItemType.Region:
                    return true;
                case DrawingDocumentItemType.Callout:
                case DrawingDocumentItemType.LinkedProperty:
                    return false;
                default:
                    // A plain Exception without a message. It propagates out of each page scan
                    // that meets a selectable item of an unlisted type.
                    throw new Exception();
            }
        }

        /// <summary>
        /// Snaps a free point. The point's own cross lines are compared with the page lines
        /// selected by checkPrimitiveFunction, using the same closest-per-axis rule as
        /// AreAlignmentLinesWithingSnappingRange but with no incoming offset. On return delta is
        /// (0,0) and the result false when nothing lies within snappingDistance.
        /// </summary>
        public bool IsPointInSnappingZone(Point point, double snappingDistance, DrawingDocumentPage page, Func<DrawingDocumentItem, bool> checkPrimitiveFunction, out Vector delta)
        {
            var selectedPageLines = this.GetAllPossibleAlignmentLinesOnPage(page, checkPrimitiveFunction);

            // Both point lines are Edge, so only Edge page lines can match.
            var pointLines = this.GetAlignmentLinesForPoint(point, page);

            double deltaX = 0;
            double deltaY = 0;

            var verticalLineEncountered = false;
            var horizontalLineEncountered = false;

            foreach (var pageLine in selectedPageLines)
            {
                foreach (var pointLine in pointLines)
                {
                    if (pageLine.AlignmentType == pointLine.AlignmentType)
                    {
                        if (this.IsHorizontalLine(pageLine))
                        {
                            // Point minus page line. Example: a point at y=47 near a line at y=40
                            // gives +7; if there is also a line at y=52, its -5 wins as the
                            // smaller magnitude.
                            var currentDeltaY = pointLine.StartPoint.Y - pageLine.StartPoint.Y;

                            if (this.IsHorizontalLine(pointLine) && Math.Abs(currentDeltaY) <= snappingDistance)
                            {
                                if (!horizontalLineEncountered)
                                {
                                    deltaY = currentDeltaY;
                                }
                                else
                                {
                                    deltaY = Math.Abs(currentDeltaY) < Math.Abs(deltaY) ? currentDeltaY : deltaY;
                                }

                                horizontalLineEncountered = true;
                            }
                        }
                        else if (this.IsVerticalLine(pageLine))
                        {
                            var currentDeltaX = pointLine.StartPoint.X - pageLine.StartPoint.X;

                            if (this.IsVerticalLine(pointLine) && Math.Abs(currentDeltaX) <= snappingDistance)
                            {
                                if (!verticalLineEncountered)
                                {
                                    deltaX = currentDeltaX;
                                }
                                else
                                {
                                    deltaX = Math.Abs(currentDeltaX) < Math.Abs(deltaX) ? currentDeltaX : deltaX;
                                }

                                verticalLineEncountered = true;
                            }
                        }
                        else
                        {
                            throw new Exception(NonOrientedLineEncountered);
                        }
                    }
                }
            }

            delta = new Vector(verticalLineEncountered ? deltaX : 0, horizontalLineEncountered ? deltaY : 0);

            return verticalLineEncountered || horizontalLineEncountered;
        }

        /// <summary>
        /// Group snapping: surrounding lines come from all items outside the group and entity lines
        /// from the group's bounding-box corners. The shared comparison in
        /// AreAlignmentLinesWithingSnappingRange then applies delta and overwrites it. An empty
        /// array returns false and leaves delta untouched.
        /// </summary>
        public bool IsPrimitiveGroupInSnappingZone(DrawingDocumentItem[] primitives, double snappingDistance, ref Vector delta)
        {
            if (primitives.Length == 0)
            {
                return false;
            }

            var firstItem = primitives.FirstOrDefault();

            // The filter keeps an item only when no member is that same reference, so every group
            // member is excluded from the surrounding lines.
            var surroundingLines = this.GetAllPossibleAlignmentLinesOnPage(firstItem.Page, prim => primitives.FirstOrDefault(p => p == prim) == null);

            var entityLines = this.GetOwnAlignmentLinesForPrimitiveGroup(primitives);

            return this.AreAlignmentLinesWithingSnappingRange(entityLines, surroundingLines, snappingDistance, ref delta);
        }

        /// <summary>
        /// Snaps a single item with the same steps as AreAlignmentLinesWithingSnappingRange,
        /// written inline. It shifts its own lines by delta, matches them by type and axis against
        /// the lines of every other item, and overwrites delta with the smallest offset within
        /// snappingDistance on each axis.
        /// </summary>
        public bool IsPrimitiveInSnappingZone(DrawingDocumentItem primitive, double snappingDistance, ref Vector delta)
        {
            var surroundingLines = this.GetAllPossibleAlignmentLinesOnPage(primitive.Page, prim => prim != primitive);

            var primitiveLines = this.GetOwnAlignmentLinesForPrimitive(primitive);

            double deltaX = 0;
            double deltaY = 0;

            var verticalLineEncountered = false;
            var horizontalLineEncountered = false;

            // Shifts the merged lines in place. They are new objects built by CombineLines, so
            // nothing outside this call sees the change.
            foreach (var primitiveLine in primitiveLines)
            {
                primitiveLine.StartPoint += delta;
                primitiveLine.EndPoint += delta;
            }

            foreach (var surroundingLine in surroundingLines)
            {
                foreach (var primitiveLine in primitiveLines)
                {
                    if (surroundingLine.AlignmentType == primitiveLine.AlignmentType)
                    {
                        if (this.IsHorizontalLine(surroundingLine))
                        {
                            var currentDeltaY = primitiveLine.StartPoint.Y - surroundingLine.StartPoint.Y;

                            if (this.IsHorizontalLine(primitiveLine) && Math.Abs(currentDeltaY) <= snappingDistance)
                            {
                                if (!horizontalLineEncountered)
                                {
                                    deltaY = currentDeltaY;
                                }
                                else
                                {
                                    deltaY = Math.Abs(currentDeltaY) < Math.Abs(deltaY) ? currentDeltaY : deltaY;
                                }

                                horizontalLineEncountered = true;
                            }
                        }
                        else if (this.IsVerticalLine(surroundingLine))
                        {
                            var currentDeltaX = primitiveLine.StartPoint.X - surroundingLine.StartPoint.X;

                            if (this.IsVerticalLine(primitiveLine) && Math.Abs(currentDeltaX) <= snappingDistance)
                            {
                                if (!verticalLineEncountered)
                                {
                                    deltaX = currentDeltaX;
                                }
                                else
                                {
                                    deltaX = Math.Abs(currentDeltaX) < Math.Abs(deltaX) ? currentDeltaX : deltaX;
                                }

                                verticalLineEncountered = true;
                            }
                        }
                        else
                        {
                            throw new Exception(NonOrientedLineEncountered);
                        }
                    }
                }
            }

            delta = new Vector(verticalLineEncountered ? deltaX : 0, horizontalLineEncountered ? deltaY : 0);

            return verticalLineEncountered || horizontalLineEncountered;
        }

        #endregion //Public methods


        #region Private methods

        /// <summary>
        /// Merges collinear segments. Lines are keyed by orientation, their shared coordinate taken
        /// from StartPoint, and alignment type. Each key keeps one line whose ends are ordered so
        /// StartPoint holds the smaller value, widened to cover every segment with that key, gaps
        /// included. Example: vertical segments at x=5 from y=10 to 30 and from y=40 to 20 become
        /// one line at x=5 from 10 to 40.
        /// </summary>
        private IEnumerable<AlignmentLine> CombineLines(List<AlignmentLine> sourceLines)
        {
            var destinationLines = new Dictionary<OrientedLineKey, AlignmentLine>();

            foreach (var line in sourceLines)
            {
                // Vertical is tested first, so a zero-length line is filed as vertical here, while
                // the snapping loops treat such a line as horizontal.
                if (this.IsVerticalLine(line))
                {
                    var x = line.StartPoint.X;

                    // The X of StartPoint stands for the whole line, though EndPoint's X may
                    // differ from it slightly, within what IsVerticalLine accepts.
                    var lineKey = new OrientedLineKey(LineOrientation.Vertical, x, line.AlignmentType);

                    AlignmentLine prevLine;

                    if (!destinationLines.TryGetValue(lineKey, out prevLine))
                    {
                        var startPoint = new Point(x, Math.Min(line.StartPoint.Y, line.EndPoint.Y));
                        var endPoint = new Point(x, Math.Max(line.StartPoint.Y, line.EndPoint.Y));

                        destinationLines.Add(lineKey, new AlignmentLine
                        {
                            AlignmentType = line.AlignmentType,
                            StartPoint = startPoint,
                            EndPoint = endPoint
                        });
                    }
                    else
                    {
                        // The stored line already has its ends ordered, so comparing its
                        // StartPoint and EndPoint with both ends of the new segment is enough.
                        var startPoint = new Point(x, Math.Min(prevLine.StartPoint.Y, Math.Min(line.StartPoint.Y, line.EndPoint.Y)));
                        var endPoint = new Point(x, Math.Max(prevLine.EndPoint.Y, Math.Max(line.StartPoint.Y, line.EndPoint.Y)));

                        destinationLines[lineKey] = new AlignmentLine
                        {
                            AlignmentType = prevLine.AlignmentType,
                            StartPoint = startPoint,
                            EndPoint = endPoint
                        };
                    }

                    continue;
                }

                if (this.IsHorizontalLine(line))
                {
                    var y = line.StartPoint.Y;

                    var lineKey = new OrientedLineKey(LineOrientation.Horizontal, y, line.AlignmentType);

                    AlignmentLine prevLine;

                    if (!destinationLines.TryGetValue(lineKey, out prevLine))
                    {
                        var startPoint = new Point(Math.Min(line.StartPoint.X, line.EndPoint.X), y);
                        var endPoint = new Point(Math.Max(line.StartPoint.X, line.EndPoint.X), y);

                        destinationLines.Add(lineKey, new AlignmentLine
                        {
                            AlignmentType = line.AlignmentType,
                            StartPoint = startPoint,
                            EndPoint = endPoint
                        });
                    }
                    else
                    {
                        var startPoint = new Point(Math.Min(prevLine.StartPoint.X, Math.Min(line.StartPoint.X, line.EndPoint.X)), y);
                        var endPoint = new Point(Math.Max(prevLine.EndPoint.X, Math.Max(line.StartPoint.X, line.EndPoint.X)), y);

                        destinationLines[lineKey] = new AlignmentLine
                        {
                            AlignmentType = prevLine.AlignmentType,
                            StartPoint = startPoint,
                            EndPoint = endPoint
                        };
                    }

                    continue;
                }

                // Only lines that are neither vertical nor horizontal reach this point.
                throw new Exception(NonOrientedLineEncountered);
            }

            // Returns the dictionary's value collection directly. Its order is not specified, and
            // each entry is a new AlignmentLine rather than one of the inputs.
            return destinationLines.Values;
        }

        /// <summary>
        /// Reduces any set of points to the four corners of their axis-aligned bounding box, all
        /// typed Edge whatever the inputs were, and returns null for an empty array. Example:
        /// (10,20), (60,25) and (30,80) give a rect at (10,20) of size 50x60, so the corners are
        /// (10,20), (60,20), (60,80) and (10,80).
        /// </summary>
        private AlignmentPoint[] CombinePoints(AlignmentPoint[] points)
        {
            var rect = default(Rect);

            var firstPointProcessed = false;

            foreach (var point in points)
            {
                if (!firstPointProcessed)
                {
                    // Seeding with a zero-size Rect at the first point is needed because
                    // default(Rect) sits at the origin, and a union with it would stretch the box
                    // to (0,0).
                    rect = new Rect(point.Point, default(Size));

                    firstPointProcessed = true;
                }
                else
                {
                    rect.Union(point.Point);
                }
            }

            if (!firstPointProcessed)
            {
                return null;
            }

            return new[]
            {
                new AlignmentPoint
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = rect.TopLeft
                },
                new AlignmentPoint
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = rect.TopRight
                },
                new AlignmentPoint
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = rect.BottomRight
                },
                new AlignmentPoint
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = rect.BottomLeft
                }
            };
        }

        /// <summary>
        /// Pairs every point of points1 with every point of points2 of the same alignment type and
        /// keeps the pairs that share X or Y within Epsilon, each as a segment from point1 to
        /// point2. A shared coordinate makes every segment vertical or horizontal, so CombineLines
        /// never throws on them. A pair sharing both coordinates gives a zero-length segment.
        /// </summary>
        private IEnumerable<AlignmentLine> GetAlignmentLines(AlignmentPoint[] points1, AlignmentPoint[] points2)
        {
            var alignmentLines = new List<AlignmentLine>();

            foreach (var point1 in points1)
            {
                foreach (var point2 in points2)
                {
                    if (point1.AlignmentType == point2.AlignmentType)
                    {
                        var areSameX = this.mathService.AreCloseToEqual(point1.Point.X, point2.Point.X, Epsilon);
                        var areSameY = this.mathService.AreCloseToEqual(point1.Point.Y, point2.Point.Y, Epsilon);

                        if (areSameX || areSameY)
                        {
                            alignmentLines.Add(new AlignmentLine
                            {
                                AlignmentType = point1.AlignmentType,
                                StartPoint = point1.Point,
                                EndPoint = point2.Point,
                            });
                        }
                    }
                }
            }

            return alignmentLines;
        }

        /// <summary>
        /// Builds two Edge lines crossing the whole sheet through the point, the same shape as the
        /// page lines they are compared with.
        /// </summary>
        private IEnumerable<AlignmentLine> GetAlignmentLinesForPoint(Point point, DrawingDocumentPage page)
        {
            return new List<AlignmentLine>
            {
                new AlignmentLine
                {
                    AlignmentType = AlignmentType.Edge,
                    StartPoint = new Point(point.X, 0),
                    EndPoint = new Point(point.X, page.SheetProperties.Size.Height),
                },

                new AlignmentLine
                {
                    AlignmentType = AlignmentType.Edge,
                    StartPoint = new Point(0, point.Y),
                    EndPoint = new Point(page.SheetProperties.Size.Width, point.Y),
                }
            };
        }

        /// <summary>
        /// A line is horizontal when its two Y values agree within Epsilon; its length does not
        /// matter.
        /// </summary>
        private bool IsHorizontalLine(AlignmentLine line)
        {
            return this.mathService.AreCloseToEqual(line.StartPoint.Y, line.EndPoint.Y, Epsilon);
        }

        /// <summary>
        /// Vertical counterpart of IsHorizontalLine, comparing the two X values.
        /// </summary>
        private bool IsVerticalLine(AlignmentLine line)
        {
            return this.mathService.AreCloseToEqual(line.StartPoint.X, line.EndPoint.X, Epsilon);
        }

        #endregion //Private methods
    }
}
