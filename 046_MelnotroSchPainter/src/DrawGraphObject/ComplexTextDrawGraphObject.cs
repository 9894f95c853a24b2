/*
 * Draws schematic complex-text objects: the text itself, a location marker for manually placed
 * text, a guide line to the parent object, and eight handles around the parent's bounds. Each
 * entry point casts the object to IComplexText and returns quietly if the cast fails or the text
 * is hidden. Text that begins with '=' gets the empty-value preference color and is skipped
 * entirely when the output is a metafile. The guide line and the handles both take their geometry
 * from NonAccessibleChildrenBounds, looked up for the parent through DrawObjectInfo.GetObjectInfo.
 */
using rt_basic;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    using System.Drawing;
    using Melnotro.GeometryMaker;
    using Melnotro.Sch.Painter.Extensions;
    using SCHInterfaces;

    /// <summary>
    /// Font, brush, pen and single-line text output come from inherited helpers, so this class only
    /// decides what to draw, in which color and where.
    /// </summary>
    public class ComplexTextDrawGraphObject : LabelDrawGraphObject
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            IComplexText ct = graphicalObject.DrawObj as IComplexText;
            if (ct == null)
                return;

            if (ct.GetState_IsHidden())
                return;

            Point justifiedLocation = GetJustifiedLocation(context, ct);
            // A null display string becomes empty, so the '=' check below cannot throw.
            string displayString = ct.GetState_DisplayString() ?? string.Empty;

            Color displayStringColor = ColorManager.FromDelphiColor(ct.GetState_Color());
            bool empytParameterText = false;
            // A display string such as "=Value" is drawn in the empty-value preference color
            // instead of the object's own color.
            if (displayString.Length > 0 && displayString[0] == '=')
            {
                displayStringColor = ColorManager.FromDelphiColor(context.Preferences.Get_EmptyValueTextColor());
                empytParameterText = true;
            }

            // Such '=' text is left out of metafile output but still appears on other targets.
            if (empytParameterText && context.Settings.IsMetaFile)
                return;

            FontInfo font = GetFontInfo(context, ct.GetState_FontId());
            // The text is anchored by its bottom edge at the justified location and turned by the
            // object's draw orientation.
            DrawSingleLineText(context, justifiedLocation.X, justifiedLocation.Y, displayString, font, GetBrushInfo(context, displayStringColor), TextAlignment.Bottom, ct.GetState_DrawOrientation());
        }

        public override void DrawHotSpots(IGraphicalObject graphicalObject, ISchPainterContext context)
        {
            // Markers appear only when MarkManualParameters is on, and only for visible text that
            // is not autopositioned.
            if (!context.DrawProperties.MarkManualParameters)
                return;

            IComplexText c = graphicalObject as IComplexText;
            if (c == null)
                return;

            if (c.GetState_IsHidden() || c.GetState_Autoposition())
                return;

            Color col = ColorManager.FromDelphiColor(c.GetState_Color());
            BrushInfo black = GetBrushInfo(context, col);
            PenInfo blackPen = GetPenInfo(context, col);

            // draw location sign
            TLocation location = c.GetState_Location();
            // The marker is a circle filled and then outlined at the stored location, both in the
            // text's own color.
            FillCircle(context, black, location.X, location.Y);
            DrawCircle(context, blackPen, location.X, location.Y);
        }

        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            IComplexText complexText = graphicalObject.DrawObj as IComplexText;
            if (complexText == null)
                return;

            if (!complexText.GetState_EnableDraw() || complexText.GetState_IsHidden())
                return;

            // A selected object first gets the base class guide lines, and the line to the parent
            // is then drawn on top.
            if (graphicalObject.Selected)
                base.DrawGuideLines(graphicalObject, context);

            Point location1;
            Point location2;
            // No line is drawn when there is no owner document, when the owner document is a
            // template, or when the text has no parent.
            if (!GetClosestCorners(graphicalObject, context, out location1, out location2))
                return;

            PenInfo pen = GetGuideLinePenInfo(context, graphicalObject);
            DrawLine(context, pen, location1.X, location1.Y, location2.X, location2.Y);
        }

        /// <summary>
        /// On failure both points stay Point.Empty and false is returned; on success they are the
        /// closest pair of corners between this text's bounds and its parent's bounds.
        /// </summary>
        protected virtual bool GetClosestCorners(DrawObjectInfo graphicalObject, ISchPainterContext context, out Point location1, out Point location2)
        {
            location1 = Point.Empty;
            location2 = Point.Empty;

            IComplexText complexText = graphicalObject.DrawObj as IComplexText;
            if (complexText == null)
                return false;

            IGraphicalObject parent = complexText.GetState_GraphicalContainer();
            if (context.DrawProperties.OwnerDocument == null || context.DrawProperties.OwnerDocument.GetState_ObjectId() == Rt_Schematic.TObjectId.eTemplate || parent == null)
                return false;

            Rectangle nonAccessibleBounds1 = graphicalObject.NonAccessibleChildrenBounds;
            Rectangle nonAccessibleBounds2 = DrawObjectInfo.GetObjectInfo(context, parent).NonAccessibleChildrenBounds;
            Utils.GetClosestCorners(nonAccessibleBounds1, nonAccessibleBounds2, out location1, out location2);
            return true;
        }

        #region Graphical handles

        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            IComplexText complexText = graphicalObject.DrawObj as IComplexText;
            if (complexText == null)
                return;

            IGraphicalObject parent = complexText.GetState_GraphicalContainer();
            // Unlike GetClosestCorners, this check reads the parent's own object id, not the owner
            // document's id.
            if (parent == null || parent.GetState_ObjectId() == Rt_Schematic.TObjectId.eTemplate || parent.GetState_ObjectId() == Rt_Schematic.TObjectId.eEmbeddedLibClipboard)
                return;

            // The handles frame the parent's bounds, not the bounds of the text itself.
            Handles handles = PrepareGraphicalHandlesLocation(DrawObjectInfo.GetObjectInfo(context, parent));
            // The brush is always requested with SelectionState.None, so the handles look the same
            // whatever the selection state.
            BrushInfo brush = GetGraphicalHandleBrush(context, graphicalObject, SelectionState.None);
            PenInfo pen = GetGraphicalHandlePen(context);

            DrawGraphicalHandle(context, handles.LocationRightTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationLeftBottom, brush, pen);

            DrawGraphicalHandle(context, handles.LocationLeftTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRightBottom, brush, pen);

            DrawGraphicalHandle(context, handles.LocationLeftMidY, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRightMidY, brush, pen);

            DrawGraphicalHandle(context, handles.LocationMidXTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationMidXBottom, brush, pen);
        }

        /// <summary>
        /// Holds the eight handle points: four corners and four edge midpoints.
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

        private Handles PrepareGraphicalHandlesLocation(DrawObjectInfo parent)
        {
            Rectangle nonAccessibleBounds = parent.NonAccessibleChildrenBounds;

            // Midpoints use integer division, so Top 10 and Bottom 25 give a middle Y of 17,
            // because 35 / 2 is truncated.
            return new Handles
            {
                LocationRightTop = new Point(nonAccessibleBounds.Right, nonAccessibleBounds.Top),
                LocationLeftBottom = new Point(nonAccessibleBounds.Left, nonAccessibleBounds.Bottom),

                LocationLeftTop = new Point(nonAccessibleBounds.Left, nonAccessibleBounds.Top),
                LocationRightBottom = new Point(nonAccessibleBounds.Right, nonAccessibleBounds.Bottom),

                LocationLeftMidY = new Point(nonAccessibleBounds.Left, (nonAccessibleBounds.Top + nonAccessibleBounds.Bottom) / 2),
                LocationRightMidY = new Point(nonAccessibleBounds.Right, (nonAccessibleBounds.Top + nonAccessibleBounds.Bottom) / 2),

                LocationMidXTop = new Point((nonAccessibleBounds.Left + nonAccessibleBounds.Right) / 2, nonAccessibleBounds.Top),
                LocationMidXBottom = new Point((nonAccessibleBounds.Left + nonAccessibleBounds.Right) / 2, nonAccessibleBounds.Bottom),
            };
        }

        #endregion
    }
}
