/*
 * Renders several schematic annotation objects: collapsible rectangles and compile masks, comment
 * threads with their markers and review lines, comment notes, and connection lines with shadowed
 * end handles. Each class overrides drawing hooks from a shared base (DoDraw, Draw, DrawSelection,
 * DrawGuideLines, DrawGraphicalHandles, HitTest) and builds its shapes from object state read
 * through the object's GetState_ accessors. Colours are converted from the object's stored colour
 * values and then blended, made translucent or turned into pens and brushes through base helpers.
 * Comment threads and reviews draw their children into a geometry group keyed by the object's
 * unique identifier, cloning the painter context so that child output lands in that group. Most
 * DoDraw paths return early when the context has no owner document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Interfaces;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using Basic;
using rt_basic;
using Rt_Schematic;
using RT_SafeInterfaceList;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Draws a rectangle that can be folded; while collapsed it shows only an outline guide
    /// rectangle, gets no handles and is never hit, and while expanded it behaves like a plain
    /// rectangle.
    /// </summary>
    public class CollapsibleRectangleDrawGraphObject : RectangleDrawGraphObject
    {
        /// <summary>
        /// Normalises the bounding rectangle with Min/Max so the polygon is the same whatever order
        /// the corners were stored in. For example x1=500 and x2=100 give x1=100 and x2=500, and
        /// the vertices run (minX,minY), (minX,maxY), (maxX,maxY), (maxX,minY).
        /// </summary>
        protected Point[] SetupVertexList(ICollapsibleRectangle obj)
        {
            Point[] array = new Point[4];
            TCoordRect stateOwnBoundingRectangle = obj.GetState_OwnBoundingRectangle();
            int x1 = Math.Min(stateOwnBoundingRectangle.x1, stateOwnBoundingRectangle.x2);
            int x2 = Math.Max(stateOwnBoundingRectangle.x1, stateOwnBoundingRectangle.x2);
            int y1 = Math.Min(stateOwnBoundingRectangle.y1, stateOwnBoundingRectangle.y2);
            int y2 = Math.Max(stateOwnBoundingRectangle.y1, stateOwnBoundingRectangle.y2);
            array[0] = new Point(x1, y1);
            array[1] = new Point(x1, y2);
            array[2] = new Point(x2, y2);
            array[3] = new Point(x2, y1);
            return array;
        }

        /// <summary>
        /// Builds the triangle drawn on the collapse button, or an empty array when there is no
        /// button to draw; DrawNormal stops when it gets the empty array.
        /// </summary>
        protected Point[] SetupCollapseButtonVerticesArray(ICollapsibleRectangle obj)
        {
            Rectangle rectangle = obj.GetState_CollapseButtonRectangle().ToRectangle();
            Rectangle rectangle2 = obj.GetState_OwnBoundingRectangle().ToRectangle();
            // Grows the bounds by one unit on every side so that a button lying exactly on the
            // rectangle's edge still counts as contained.
            rectangle2.Inflate(1, 1);
            if (!rectangle2.Contains(rectangle))
            {
                return new Point[0];
            }
            Point[] array = new Point[3];
            // A collapsed button puts the triangle's base on the bottom edge with its tip 100000
            // below the top; an expanded one flips this. For a button with Left=0, Right=400000,
            // Top=0, Bottom=400000 that is collapsed, the points are (0,400000), (400000,400000)
            // and (200000,100000).
            if (obj.GetState_Collapsed())
            {
                array[0] = new Point(rectangle.Left, rectangle.Bottom);
                array[1] = new Point(rectangle.Right, rectangle.Bottom);
                array[2] = new Point((rectangle.Left + rectangle.Right) / 2, rectangle.Top + 100000);
            }
            else
            {
                array[0] = new Point(rectangle.Left, rectangle.Top);
                array[1] = new Point(rectangle.Right, rectangle.Top);
                array[2] = new Point((rectangle.Left + rectangle.Right) / 2, rectangle.Bottom - 100000);
            }
            return array;
        }

        private bool IsPlaced(ICollapsibleRectangle rect)
        {
            ICollapsibleRectangle stateOriginal = rect.GetState_Original() as ICollapsibleRectangle;
            return stateOriginal != null && stateOriginal.GetState_IsInContainer();
        }

        /// <summary>
        /// Draws the outline, then a translucent fill over the same vertices, then the
        /// collapse-button triangle if the button lies within the bounds. The button's pen and
        /// brush mix the outline and fill colours with the object's drawing colour through
        /// ColorSplit, using ratio 0.2 for the pen and 0.8 for the brush.
        /// </summary>
        protected virtual void DrawNormal(ISchPainterContext context, DrawObjectInfo graphicalObject, ICollapsibleRectangle rect, Color buttonColor)
        {
            if (context.DrawProperties.OwnerDocument == null)
            {
                return;
            }
            Point[] vertexList = SetupVertexList(rect);
            Color color = ColorManager.FromDelphiColor(rect.GetState_Color());
            // The stored line width is an index into SchematicConstants.LineWidth, not a width in
            // coordinates.
            PenInfo penInfo = GetPenInfo(context, color, SchematicConstants.LineWidth[rect.GetState_LineWidth()]);
            DrawPolygon(context, penInfo, vertexList);
            Color color2 = ColorManager.FromDelphiColor(rect.GetState_AreaColor());
            // Alpha 125 out of 255 leaves the area colour about half transparent, so items under
            // the rectangle stay visible.
            Color brushColor = Color.FromArgb(125, color2);
            BrushInfo brushInfo = GetBrushInfo(context, brushColor);
            FillPolygon(context, brushInfo, vertexList);
            Point[] vertexList2 = SetupCollapseButtonVerticesArray(rect);
            if (vertexList2.Length == 0)
            {
                return;
            }
            Color drawingColorForObject = DrawGraphObjectBase.GetDrawingColorForObject(graphicalObject, context, buttonColor);
            PenInfo penInfo2 = GetPenInfo(context, ColorManager.ColorSplit(color, drawingColorForObject, 0.2), 0);
            BrushInfo brushInfo2 = GetBrushInfo(context, ColorManager.ColorSplit(color2, drawingColorForObject, 0.8));
            DrawPolygon(context, penInfo2, vertexList2);
            FillPolygon(context, brushInfo2, vertexList2);
        }

        /// <summary>
        /// Collapsed rectangles get no resize handles. This pairs with DrawGuideLines, which draws
        /// only for collapsed ones, so a selection shows handles or an outline but never both.
        /// </summary>
        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            ICollapsibleRectangle collapsibleRectangle = graphicalObject.DrawObj as ICollapsibleRectangle;
            if (collapsibleRectangle == null)
            {
                return;
            }
            if (collapsibleRectangle.GetState_Collapsed())
            {
                return;
            }
            base.DrawGraphicalHandles(graphicalObject, context);
        }

        /// <summary>
        /// Only a collapsed rectangle gets the guide outline, taken from the draw info's own
        /// bounding rectangle rather than from the object's state.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            ICollapsibleRectangle collapsibleRectangle = graphicalObject.DrawObj as ICollapsibleRectangle;
            if (collapsibleRectangle == null)
            {
                return;
            }
            if (!collapsibleRectangle.GetState_Collapsed())
            {
                return;
            }
            TCoordRect ownBoundingRectangle = graphicalObject.OwnBoundingRectangle;
            PenInfo guideLinePenInfo = GetGuideLinePenInfo(context, graphicalObject);
            DrawRectangle(context, guideLinePenInfo, ownBoundingRectangle.Left, ownBoundingRectangle.Top, ownBoundingRectangle.Right, ownBoundingRectangle.Bottom);
        }

        /// <summary>
        /// A collapsed rectangle returns HIT_MISS, so clicks pass through it. Any object that is
        /// not an ICollapsibleRectangle also misses.
        /// </summary>
        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            ICollapsibleRectangle collapsibleRectangle = graphObject.DrawObj as ICollapsibleRectangle;
            if (collapsibleRectangle == null)
            {
                return THitTestResult.HIT_MISS;
            }
            if (collapsibleRectangle.GetState_Collapsed())
            {
                return THitTestResult.HIT_MISS;
            }
            return base.HitTest(context, graphObject, hitTester, x, y);
        }
    }

    /// <summary>
    /// Draws comment threads and review objects. A thread's child items are drawn into their own
    /// geometry group, and its marker, bounds and reference point come from the thread's display
    /// mode and active state.
    /// </summary>
    public class CommentThreadDrawGraphObject : DrawGraphObjectBase
    {
        private Color GetSelectedColor()
        {
            return Color.CornflowerBlue;
        }

        private Color GetSelectedTransparentColor()
        {
            return Color.FromArgb(125, GetSelectedColor());
        }

        private Color GetMarkerColor(bool isSelected)
        {
            if (!isSelected)
            {
                return Color.White;
            }
            return GetSelectedColor();
        }

        /// <summary>
        /// Alpha 125 is halved by integer division to 62 when enhancedTransparency is set. Callers
        /// pass true when the thread status is 0.
        /// </summary>
        private Color GetCoronaColor(bool enhancedTransparency)
        {
            int alpha = 125;
            if (enhancedTransparency)
            {
                alpha /= 2;
            }
            return Color.FromArgb(alpha, GetSelectedColor());
        }

        /// <summary>
        /// Selected markers use a royal blue pen and others grey; both drop to alpha 125 when
        /// enhancedTransparency is set.
        /// </summary>
        private PenInfo GetMarkerPen(ISchPainterContext context, bool isSelected, bool enhancedTransparency)
        {
            Color color = isSelected ? Color.RoyalBlue : Color.Gray;
            if (enhancedTransparency)
            {
                color = Color.FromArgb(125, color);
            }
            return GetPenInfo(context, color, 0);
        }

        /// <summary>
        /// The 300000-wide highlight pen outlines the thread's area or wire; the reference-line pen
        /// is the same translucent colour at half that width.
        /// </summary>
        private PenInfo GetHighlightPen(ISchPainterContext context)
        {
            return GetPenInfo(context, GetSelectedTransparentColor(), 300000);
        }

        private PenInfo GetReferenceLinePen(ISchPainterContext context)
        {
            return GetPenInfo(context, GetSelectedTransparentColor(), 150000);
        }

        private BrushInfo GetSelectedBrush(ISchPainterContext context)
        {
            return GetBrushInfo(context, GetSelectedColor());
        }

        private BrushInfo GetMarkerBrush(ISchPainterContext context, bool isSelected)
        {
            return GetBrushInfo(context, GetMarkerColor(isSelected));
        }

        private BrushInfo GetTextBrush(ISchPainterContext context, bool isSelected, bool enhancedTransparency)
        {
            Color color = isSelected ? Color.White : Color.Gray;
            if (enhancedTransparency)
            {
                color = Color.FromArgb(125, color);
            }
            return GetBrushInfo(context, color);
        }

        /// <summary>
        /// Thread graphics are drawn as guide lines, and only while the global show-comment-threads
        /// setting is on and the object is a comment thread.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo objectInfo, ISchPainterContext context)
        {
            if (!DrawGraphObjectBase.GetShowCommentThreads())
            {
                return;
            }
            if (!(objectInfo.DrawObj is ICommentThread))
            {
                return;
            }
            this.DoDrawThread(objectInfo, context);
        }

        /// <summary>
        /// Chooses what to draw from the display mode. In Normal mode, bounds, the reference line
        /// and the reference point appear only while the thread is active. Preview always draws
        /// bounds. DragAndDrop draws everything. Any other mode draws nothing.
        /// </summary>
        private void DoDrawThread(DrawObjectInfo objectInfo, ISchPainterContext context)
        {
            ICommentThread commentThread = (ICommentThread)objectInfo.DrawObj;
            Rt_Comments.Interfaces.TCommentThreadKind kind = commentThread.GetKind();
            TLocation stateLocation = commentThread.GetState_Location();
            TLocation corner = commentThread.GetCorner();
            bool isActive = commentThread.GetIsActive();
            switch (commentThread.GetDisplayMode())
            {
                case TCommentThreadDisplayMode.CTDM_Normal:
                    if (isActive)
                    {
                        this.DrawBounds(context, commentThread);
                    }
                    this.DrawThreadMarker(context, commentThread, isActive);
                    // The reference point marks the corner, so it is drawn only when the corner
                    // differs from the marker location.
                    if (isActive && !stateLocation.LocationsEqual(corner))
                    {
                        this.DrawReferencePoint(context, corner);
                        return;
                    }
                    break;
                case TCommentThreadDisplayMode.CTDM_Preview:
                    {
                        this.DrawBounds(context, commentThread);
                        // Preview compares with Equals, whereas Normal mode and DrawThreadMarker
                        // use LocationsEqual.
                        bool flag = !corner.Equals(stateLocation);
                        if (flag)
                        {
                            // The marker is drawn in preview only when the corner has moved away
                            // from the location; in that case the reference line is drawn with it.
                            this.DrawThreadMarker(context, commentThread, true);
                        }
                        // Component threads, and wire threads whose commented object is a
                        // polyline, get a reference point even when the corner equals the
                        // location.
                        if (flag || kind == Rt_Comments.Interfaces.TCommentThreadKind.CTKT_Component || (kind == Rt_Comments.Interfaces.TCommentThreadKind.CTKT_Wire && commentThread.GetCommentedObject() is IBasicPolyline))
                        {
                            this.DrawReferencePoint(context, corner);
                            return;
                        }
                        break;
                    }
                case TCommentThreadDisplayMode.CTDM_DragAndDrop:
                    this.DrawBounds(context, commentThread);
                    this.DrawThreadMarker(context, commentThread, true);
                    this.DrawReferencePoint(context, corner);
                    break;
                default:
                    return;
            }
        }

        private void DrawReferencePoint(ISchPainterContext context, TLocation location)
        {
            // Filled circle of radius 150000 in the solid selection colour at the given location.
            this.FillCircle(context, this.GetSelectedBrush(context), location.X, location.Y, 150000);
        }

        /// <summary>
        /// Component threads draw no bounds. A wire thread on a polyline highlights each segment of
        /// the polyline. Any other thread, including a wire whose commented object is not a
        /// polyline, gets a highlight rectangle around GetArea.
        /// </summary>
        private void DrawBounds(ISchPainterContext context, ICommentThread thread)
        {
            Rt_Comments.Interfaces.TCommentThreadKind kind = thread.GetKind();
            if (kind == Rt_Comments.Interfaces.TCommentThreadKind.CTKT_Component)
            {
                return;
            }
            if (kind == Rt_Comments.Interfaces.TCommentThreadKind.CTKT_Wire)
            {
                IBasicPolyline basicPolyline = thread.GetCommentedObject() as IBasicPolyline;
                if (basicPolyline != null)
                {
                    PenInfo highlightPen = this.GetHighlightPen(context);
                    int state_VerticesCount = basicPolyline.GetState_VerticesCount();
                    // Joins vertex i to vertex i+1 for i from 1 to count-1. With four vertices
                    // this draws 1-2, 2-3 and 3-4, and a polyline with one vertex draws no
                    // segment.
                    for (int i = 1; i < state_VerticesCount; i++)
                    {
                        TLocation stateVertex = basicPolyline.GetState_Vertex(i);
                        TLocation stateVertex2 = basicPolyline.GetState_Vertex(i + 1);
                        this.DrawLine(context, highlightPen, stateVertex.X, stateVertex.Y, stateVertex2.X, stateVertex2.Y);
                    }
                    return;
                }
            }
            TCoordRect area = thread.GetArea();
            this.DrawRectangle(context, this.GetHighlightPen(context), area.ToRectangle());
        }

        /// <summary>
        /// Fills ten concentric circles that grow by (maxRadius-minRadius)/10 each. Because every
        /// circle covers the centre, the translucent brush builds up toward the middle. Integer
        /// division can leave the last radius a little short of maxRadius.
        /// </summary>
        private void DrawRoundShadow(ISchPainterContext context, TLocation location, int minRadius, int maxRadius, BrushInfo brush)
        {
            int num = 10;
            int num2 = (maxRadius - minRadius) / num;
            for (int i = 1; i <= num; i++)
            {
                int radius = minRadius + num2 * i;
                this.FillCircle(context, brush, location.X, location.Y, radius);
            }
        }

        /// <summary>
        /// Draws the thread marker: an optional reference line to the corner, then either a corona
        /// or a soft shadow, then the marker circle, then the thread number centred on the
        /// location.
        /// </summary>
        private void DrawThreadMarker(ISchPainterContext context, ICommentThread thread, bool drawReferenceLine)
        {
            TLocation stateLocation = thread.GetState_Location();
            TLocation corner = thread.GetCorner();
            // The marker counts as highlighted when the thread is active or the display mode is
            // DragAndDrop or Preview; this picks the pen, brush and text colours.
            bool flag = thread.GetIsActive() || thread.GetDisplayMode() == TCommentThreadDisplayMode.CTDM_DragAndDrop || thread.GetDisplayMode() == TCommentThreadDisplayMode.CTDM_Preview;
            bool flag2 = thread.GetStatus() == 0;
            if (drawReferenceLine && !stateLocation.LocationsEqual(corner))
            {
                this.DrawLine(context, this.GetReferenceLinePen(context), stateLocation.X, stateLocation.Y, corner.X, corner.Y);
            }
            if (thread.GetIsActive())
            {
                // An active thread gets a single translucent corona of radius 1,600,000 around the
                // 1,000,000 marker.
                int radius = 1000000 + 600000;
                this.FillCircle(context, this.GetBrushInfo(context, this.GetCoronaColor(flag2)), stateLocation.X, stateLocation.Y, radius);
            }
            else
            {
                // An inactive thread gets a grey shadow ring instead. It runs from 1,000,000 to
                // (1,000,000+1,600,000)/2 = 1,300,000 in steps of 30,000, with per-circle alpha 5
                // when status is 0 and 10 otherwise.
                int num = 1000000;
                int num2 = 1000000 + 600000;
                int num3 = (num + num2) / 2;
                int num4 = flag2 ? 5 : 10;
                this.DrawRoundShadow(context, stateLocation, num, num3, this.GetBrushInfo(context, Color.FromArgb(num4, Color.Gray), false));
            }
            int w = 1000000;
            this.DrawColoredCircle(context, stateLocation.X, stateLocation.Y, w, this.GetMarkerPen(context, flag, flag2), this.GetMarkerBrush(context, flag));
            string text = thread.GetNumber();
            // Threads without a number fall back to the letter "C".
            if (string.IsNullOrEmpty(text))
            {
                text = "C";
            }
            FontInfo fontInfo = this.GetFontInfo(context, context.Settings.HorizontalSysFontId);
            Size size = this.MeasureString(context, text, fontInfo);
            TextAlignment alignment = TextAlignment.Center | TextAlignment.Baseline;
            // The baseline is moved down by half the measured text height so the text sits on the
            // marker's centre.
            this.DrawSingleLineText(context, stateLocation.X, stateLocation.Y - size.Height / 2, text, fontInfo, this.GetTextBrush(context, flag, flag2), alignment, TRotationBy90.R0, true);
        }

        /// <summary>
        /// Draws selection feedback only for threads that allow drawing. Handles additionally need
        /// an owner document, while guide lines (the thread marker) do not.
        /// </summary>
        public override void DrawSelection(DrawObjectInfo graphicalObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines)
        {
            ICommentThread commentThread = graphicalObject.DrawObj as ICommentThread;
            if (commentThread == null)
            {
                return;
            }
            if (!commentThread.GetState_EnableDraw())
            {
                return;
            }
            if (allowGuideLines)
            {
                this.DrawGuideLines(graphicalObject, context);
            }
            if (allowHandles)
            {
                if (context.DrawProperties.OwnerDocument != null)
                {
                    this.DrawGraphicalHandles(graphicalObject, context);
                }
            }
        }

        /// <summary>
        /// Draws the thread's children into a group named by the thread's unique identifier. In
        /// DragAndDrop mode every child is drawn; in other modes only visible children are drawn.
        /// </summary>
        private void DrawThread(DrawObjectInfo objectInfo, ISchPainterContext context, bool allowHandles, bool allowGuideLines)
        {
            ICommentThread commentThread = (ICommentThread)objectInfo.DrawObj;
            string uniqueIdentifier = objectInfo.GetUniqueIdentifier(context);
            TCommentThreadDisplayMode displayMode = commentThread.GetDisplayMode();
            DrawObjectInfo[] array = (from child in this.GetThreadChildren(commentThread)
                                      where displayMode == TCommentThreadDisplayMode.CTDM_DragAndDrop || child.GetIsVisible()
                                      select DrawObjectInfo.GetObjectInfo(context, child)).ToArray<DrawObjectInfo>();
            IGeometryGroupContext geometryGroupContext;
            // When CreateOrFindEmptyGroup returns false, the group is still rebuilt if any child
            // has no group under "DocumentItemsGroup". The loop stops at the first such child.
            bool flag = context.Graphics.CreateOrFindEmptyGroup(context.DrawGroup, uniqueIdentifier, out geometryGroupContext);
            if (!flag)
            {
                foreach (DrawObjectInfo otherDrawObject in array)
                {
                    string uniqueIdentifier2 = otherDrawObject.GetUniqueIdentifier(context);
                    if (!context.Graphics.HasGroup("DocumentItemsGroup", uniqueIdentifier2, true))
                    {
                        geometryGroupContext = context.Graphics.CreateOrFindGroup(context.DrawGroup, uniqueIdentifier);
                        flag = true;
                        break;
                    }
                }
            }
            // Neither condition held, so the children are not drawn again and the thread marker is
            // skipped as well.
            if (!flag)
            {
                return;
            }
            ISchPainterContext context2 = context.CloneWithNewGroup(geometryGroupContext);
            // Children go into the cloned context so their geometry belongs to the thread's group
            // and not to the caller's group.
            foreach (DrawObjectInfo grafObject in array)
            {
                DrawGraphObjectBase.Export_ToScreen_Show(context2, grafObject, allowHandles, allowGuideLines, false);
            }
            // When guide lines are allowed, the marker is drawn through DrawSelection and
            // DrawGuideLines; otherwise it is drawn here, in the original context rather than in
            // the child group.
            if (!allowGuideLines)
            {
                this.DoDrawThread(objectInfo, context);
            }
        }

        /// <summary>
        /// Draws each line of a review object into a group keyed by the review's identifier. It
        /// returns without drawing when CreateOrFindEmptyGroup returns false.
        /// </summary>
        private void DrawReview(DrawObjectInfo objectInfo, ISchPainterContext context, bool allowHandles, bool allowGuideLines)
        {
            IReviewGraphicalObject reviewGraphicalObject = (IReviewGraphicalObject)objectInfo.DrawObj;
            string uniqueIdentifier = objectInfo.GetUniqueIdentifier(context);
            IGeometryGroupContext geometryGroupContext;
            if (!context.Graphics.CreateOrFindEmptyGroup(context.DrawGroup, uniqueIdentifier, out geometryGroupContext))
            {
                return;
            }
            ISchPainterContext context2 = context.CloneWithNewGroup(geometryGroupContext);
            ISafeInterfaceList lines = reviewGraphicalObject.GetLines();
            int count_ISafeInterfaceList = lines.GetCount_ISafeInterfaceList();
            for (int i = 0; i < count_ISafeInterfaceList; i++)
            {
                object value = lines.Get_ISafeInterfaceList(i);
                // Each list item is cast to IGraphicalObject, so an item of another type throws
                // InvalidCastException.
                DrawObjectInfo objectInfo2 = DrawObjectInfo.GetObjectInfo(context, (IGraphicalObject)value);
                DrawGraphObjectBase.Export_ToScreen_Show(context2, objectInfo2, allowHandles, allowGuideLines, true);
            }
        }

        /// <summary>
        /// Dispatches on the object type; objects that are neither a comment thread nor a review
        /// object are ignored.
        /// </summary>
        public override void Draw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            if (grafObject.DrawObj is ICommentThread)
            {
                this.DrawThread(grafObject, context, allowHandles, allowGuideLines);
                return;
            }
            if (grafObject.DrawObj is IReviewGraphicalObject)
            {
                this.DrawReview(grafObject, context, allowHandles, allowGuideLines);
            }
        }

        /// <summary>
        /// Lazily yields the thread's child list in index order; DrawThread reads it once through
        /// ToArray. A list item that is not an ICommentThreadChild throws InvalidCastException when
        /// it is reached.
        /// </summary>
        private IEnumerable<ICommentThreadChild> GetThreadChildren(ICommentThread thread)
        {
            ISafeInterfaceList childList = thread.GetChildList();
            int count_ISafeInterfaceList = childList.GetCount_ISafeInterfaceList();
            for (int i = 0; i < count_ISafeInterfaceList; i++)
            {
                yield return (ICommentThreadChild)childList.Get_ISafeInterfaceList(i);
            }
            yield break;
        }
    }

    /// <summary>
    /// Draws comment notes. They show no selection state or selection drawing, only eight resize
    /// handles and, when collapsed, an outline.
    /// </summary>
    public class CommentThreadNoteDrawGraphObject : DrawGraphObjectBase
    {
        public override void DrawSelection(DrawObjectInfo graphicalObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines)
        {
        }

        protected override SelectionState GetSelectionState(ISchPainterContext context, DrawObjectInfo obj)
        {
            return SelectionState.None;
        }

        /// <summary>
        /// Places handle points at the four corners and the four edge midpoints of
        /// NonAccessibleChildrenBounds. Midpoints use integer averaging, so Left=0 and Right=11
        /// give 5.
        /// </summary>
        private CommentThreadNoteDrawGraphObject.Handles PrepareGraphicalHandlesLocation(DrawObjectInfo graphicalObject)
        {
            Rectangle nonAccessibleChildrenBounds = graphicalObject.NonAccessibleChildrenBounds;
            return new CommentThreadNoteDrawGraphObject.Handles
            {
                LocationRightTop = new Point(nonAccessibleChildrenBounds.Right, nonAccessibleChildrenBounds.Bottom),
                LocationLeftBottom = new Point(nonAccessibleChildrenBounds.Left, nonAccessibleChildrenBounds.Top),
                LocationLeftTop = new Point(nonAccessibleChildrenBounds.Left, nonAccessibleChildrenBounds.Bottom),
                LocationRightBottom = new Point(nonAccessibleChildrenBounds.Right, nonAccessibleChildrenBounds.Top),
                LocationLeftMidY = new Point(nonAccessibleChildrenBounds.Left, (nonAccessibleChildrenBounds.Bottom + nonAccessibleChildrenBounds.Top) / 2),
                LocationRightMidY = new Point(nonAccessibleChildrenBounds.Right, (nonAccessibleChildrenBounds.Bottom + nonAccessibleChildrenBounds.Top) / 2),
                LocationMidXTop = new Point((nonAccessibleChildrenBounds.Left + nonAccessibleChildrenBounds.Right) / 2, nonAccessibleChildrenBounds.Bottom),
                LocationMidXBottom = new Point((nonAccessibleChildrenBounds.Left + nonAccessibleChildrenBounds.Right) / 2, nonAccessibleChildrenBounds.Top)
            };
        }

        /// <summary>
        /// As with collapsible rectangles, only a collapsed note gets a guide outline, here taken
        /// from the note's own bounding rectangle state.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            ICommentThreadNote commentThreadNote = graphicalObject.DrawObj as ICommentThreadNote;
            if (commentThreadNote == null)
            {
                return;
            }
            if (!commentThreadNote.GetState_Collapsed())
            {
                return;
            }
            Rectangle rect = commentThreadNote.GetState_OwnBoundingRectangle().ToRectangle();
            PenInfo guideLinePenInfo = GetGuideLinePenInfo(context, graphicalObject);
            base.DrawRectangle(context, guideLinePenInfo, rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        /// <summary>
        /// Draws all eight handles with one brush and one pen, both fetched once for the whole
        /// note.
        /// </summary>
        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            CommentThreadNoteDrawGraphObject.Handles handles = this.PrepareGraphicalHandlesLocation(graphicalObject);
            BrushInfo graphicalHandleBrush = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo graphicalHandlePen = GetGraphicalHandlePen(context);
            base.DrawGraphicalHandle(context, handles.LocationRightTop, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationLeftBottom, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationLeftTop, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationRightBottom, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationLeftMidY, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationRightMidY, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationMidXTop, graphicalHandleBrush, graphicalHandlePen);
            base.DrawGraphicalHandle(context, handles.LocationMidXBottom, graphicalHandleBrush, graphicalHandlePen);
        }

        private void DrawCollapseButton(ISchPainterContext context, ICommentThreadNote commentNote, string text)
        {
            Rectangle rectangle = commentNote.GetState_CollapseButtonRectangle().ToRectangle();
            int fontID = context.FontManager.GetFontID(8, 0, false, false, false, false, "Marlett");
            FontInfo fontInfo = base.GetFontInfo(context, fontID);
            BrushInfo brushInfo = base.GetBrushInfo(context, ColorManager.GraphicTextColor);
            base.DrawSingleLineText(context, rectangle.Left, rectangle.Bottom, text, fontInfo, brushInfo, TextAlignment.NoUpdateCp, TRotationBy90.R0, false);
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is ICommentThreadNote))
            {
                return;
            }
            if (context.DrawProperties.OwnerDocument == null)
            {
                return;
            }
            DXP.Edms.GetCurrentCommentsServicePreferences();
        }

        private Point GetRectCenter(TCoordRect rect)
        {
            return new Point((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
        }

        /// <summary>
        /// Holds the eight handle positions that PrepareGraphicalHandlesLocation fills and
        /// DrawGraphicalHandles draws.
        /// </summary>
        private struct Handles
        {
            public Point LocationRightTop;

            public Point LocationLeftBottom;

            public Point LocationLeftTop;

            public Point LocationRightBottom;

            public Point LocationLeftMidY;

            public Point LocationRightMidY;

            public Point LocationMidXTop;

            public Point LocationMidXBottom;
        }
    }

    /// <summary>
    /// Draws a compile mask as a collapsible rectangle using the compile-mask collapse colour for
    /// its button. When output goes to a metafile, its translucent fill is placed in a separate
    /// group.
    /// </summary>
    public class CompileMaskDrawGraphObject : CollapsibleRectangleDrawGraphObject
    {
        protected override void DrawNormal(ISchPainterContext context, DrawObjectInfo graphicalObject, ICollapsibleRectangle rect, Color buttonColor)
        {
            if (context.DrawProperties.OwnerDocument == null)
            {
                return;
            }
            Point[] vertexList = this.SetupVertexList(rect);
            Color color = ColorManager.FromDelphiColor(rect.GetState_Color());
            PenInfo penInfo = base.GetPenInfo(context, color, SchematicConstants.LineWidth[rect.GetState_LineWidth()]);
            base.DrawPolygon(context, penInfo, vertexList);
            Color color2 = ColorManager.FromDelphiColor(rect.GetState_AreaColor());
            Color brushColor = Color.FromArgb(125, color2);
            BrushInfo brushInfo = base.GetBrushInfo(context, brushColor);
            // When painting a metafile that has a transparent-back group, the fill is moved into
            // its own subgroup keyed by the object's transparent-back id, and it is filled only if
            // CreateOrFindEmptyGroup returns true. The outline and button stay in the main group.
            if (context.Settings.IsMetaFile && context.TransparentBackGroup != null)
            {
                string transparentBackId = graphicalObject.GetTransparentBackId(context);
                IGeometryGroupContext context2;
                if (context.Graphics.CreateOrFindEmptyGroup(context.TransparentBackGroup, transparentBackId, out context2))
                {
                    ISchPainterContext context3 = context.CloneWithNewGroup(context2);
                    base.FillPolygon(context3, brushInfo, vertexList);
                }
            }
            else
            {
                base.FillPolygon(context, brushInfo, vertexList);
            }
            Point[] vertexList2 = this.SetupCollapseButtonVerticesArray(rect);
            if (vertexList2.Length == 0)
            {
                return;
            }
            Color drawingColorForObject = DrawGraphObjectBase.GetDrawingColorForObject(graphicalObject, context, buttonColor);
            PenInfo penInfo2 = base.GetPenInfo(context, ColorManager.ColorSplit(color, drawingColorForObject, 0.2), 0);
            BrushInfo brushInfo2 = base.GetBrushInfo(context, ColorManager.ColorSplit(color2, drawingColorForObject, 0.8));
            base.DrawPolygon(context, penInfo2, vertexList2);
            base.FillPolygon(context, brushInfo2, vertexList2);
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            ICompileMask compileMask = graphicalObject.DrawObj as ICompileMask;
            if (compileMask == null)
            {
                return;
            }
            // ColorManager.CompileMaskCollapse is the button colour that DrawNormal mixes into the
            // button's pen and brush.
            this.DrawNormal(context, graphicalObject, compileMask, ColorManager.CompileMaskCollapse);
        }
    }

    /// <summary>
    /// Draws a connection line with an offset translucent shadow and, unless the line is inferred,
    /// shadowed end handles chosen by each end's connection type.
    /// </summary>
    public class ConnectionLineDrawGraphObject : LineDrawGraphObject
    {
        /// <summary>
        /// Draws a diamond with half-diagonal 400000 and, underneath it, a shadow shifted 200000 on
        /// both axes; the shadow is drawn first so the diamond covers it. At x=0, y=0 the shadow
        /// vertices are (-200000,200000), (200000,-200000), (600000,200000) and (200000,600000).
        /// </summary>
        private void DrawHandleDiamondShadowed(ISchPainterContext context, int x, int y, BrushInfo brush, BrushInfo shadowBrush, PenInfo pen, PenInfo shadowPen)
        {
            int num = 400000;
            int num2 = 200000;
            Point[] vertexList = new Point[4];
            vertexList[0] = new Point(x - num + num2, y + num2);
            vertexList[1] = new Point(x + num2, y - num + num2);
            vertexList[2] = new Point(x + num + num2, y + num2);
            vertexList[3] = new Point(x + num2, y + num + num2);
            base.FillPolygon(context, shadowBrush, vertexList);
            base.DrawPolygon(context, shadowPen, vertexList);
            vertexList[0] = new Point(x - num, y);
            vertexList[1] = new Point(x, y - num);
            vertexList[2] = new Point(x + num, y);
            vertexList[3] = new Point(x, y + num);
            base.FillPolygon(context, brush, vertexList);
            base.DrawPolygon(context, pen, vertexList);
        }

        /// <summary>
        /// Same layering as the diamond, using ellipses of size 500000 with the shadow shifted
        /// 200000 on both axes.
        /// </summary>
        private void DrawHandleCircleShadowed(ISchPainterContext context, int x, int y, BrushInfo brush, BrushInfo shadowBrush, PenInfo pen, PenInfo shadowPen)
        {
            int num = 500000;
            int num2 = 200000;
            base.FillEllipse(context, shadowBrush, x + num2, y + num2, num, num);
            base.DrawEllipse(context, shadowPen, x + num2, y + num2, num, num);
            base.FillEllipse(context, brush, x, y, num, num);
            base.DrawEllipse(context, pen, x, y, num, num);
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            IConnectionLine connectionLine = graphicalObject.DrawObj as IConnectionLine;
            if (connectionLine == null)
            {
                return;
            }
            if (context.DrawProperties.OwnerDocument == null)
            {
                return;
            }
            Point point = connectionLine.GetState_Location().ToPoint();
            Point point2 = connectionLine.GetState_Corner().ToPoint();
            Color documentAreaColor = context.DrawProperties.DocumentAreaColor;
            Color color = ColorManager.FromDelphiColor(connectionLine.GetState_Color());
            // Shadow colour: the line colour mixed with ShadowBase at 0.8, adjusted against the
            // document area colour with ModifyColor(75), then set to alpha 125.
            Color color2 = ColorManager.ModifyColor(75, ColorManager.ColorSplit(color, ColorManager.ShadowBase, 0.8), documentAreaColor);
            color2 = Color.FromArgb(125, color2);
            DashStyleInfo dashStyleInfo = SchematicConstants.LineStyle[connectionLine.GetState_LineStyle()];
            // The shadow pen keeps the line's dash style so the shadow follows the dashes of the
            // main line.
            PenInfo penInfo = base.GetPenInfo(context, color2, 0, dashStyleInfo, 1f);
            int num = 200000;
            // The shadow line is drawn first and offset 200000 on both axes, so the main line is
            // painted over it.
            base.DrawLine(context, penInfo, point.X + num, point.Y + num, point2.X + num, point2.Y + num);
            PenInfo penInfo2 = base.GetPenInfo(context, color, 0, dashStyleInfo, 1f);
            base.DrawLine(context, penInfo2, point.X, point.Y, point2.X, point2.Y);
            // Inferred connections show only the line, with no end handles.
            if (connectionLine.GetState_IsInferred())
            {
                return;
            }
            BrushInfo brushInfo = base.GetBrushInfo(context, color);
            BrushInfo brushInfo2 = base.GetBrushInfo(context, color2);
            // The handle outline uses the HandleBorder colour, and the shadow pen is reused as the
            // outline of each handle's shadow.
            PenInfo penInfo3 = base.GetPenInfo(context, ColorManager.HandleBorder, 0);
            // The start handle depends on its connection type: DOT draws a diamond, CIRCLE and
            // SQUARE draw a circle, and any other type draws no handle.
            TConnectionNodeType state_ConnectionType_Start = connectionLine.GetState_ConnectionType_Start();
            if (state_ConnectionType_Start == TConnectionNodeType.CONNECTION_TYPE_DOT)
            {
                this.DrawHandleDiamondShadowed(context, point.X, point.Y, brushInfo, brushInfo2, penInfo3, penInfo);
            }
            else if (state_ConnectionType_Start == TConnectionNodeType.CONNECTION_TYPE_CIRCLE)
            {
                this.DrawHandleCircleShadowed(context, point.X, point.Y, brushInfo, brushInfo2, penInfo3, penInfo);
            }
            else if (state_ConnectionType_Start == TConnectionNodeType.CONNECTION_TYPE_SQUARE)
            {
                this.DrawHandleCircleShadowed(context, point.X, point.Y, brushInfo, brushInfo2, penInfo3, penInfo);
            }
            // The end handle uses the same mapping from connection type to shape as the start
            // handle.
            TConnectionNodeType state_ConnectionType_End = connectionLine.GetState_ConnectionType_End();
            if (state_ConnectionType_End == TConnectionNodeType.CONNECTION_TYPE_DOT)
            {
                this.DrawHandleDiamondShadowed(context, point2.X, point2.Y, brushInfo, brushInfo2, penInfo3, penInfo);
                return;
            }
            if (state_ConnectionType_End == TConnectionNodeType.CONNECTION_TYPE_CIRCLE)
            {
                this.DrawHandleCircleShadowed(context, point2.X, point2.Y, brushInfo, brushInfo2, penInfo3, penInfo);
                return;
            }
            if (state_ConnectionType_End == TConnectionNodeType.CONNECTION_TYPE_SQUARE)
            {
                this.DrawHandleCircleShadowed(context, point2.X, point2.Y, brushInfo, brushInfo2, penInfo3, penInfo);
            }
        }
    }
}
