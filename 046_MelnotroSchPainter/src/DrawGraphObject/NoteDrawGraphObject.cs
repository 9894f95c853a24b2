/*
 * Draws a schematic note as a sticky-note shape. The parts are a translucent offset shadow, a body
 * with a folded top-right corner, the note text when expanded, and a small triangular collapse
 * button near the bottom-left. DoDraw applies metafile preferences and gathers colors, font and
 * line width from the note. It hands these to DrawAbstractNote, which builds vertex arrays through
 * three Setup helpers. It paints in a fixed order, so later parts sit over earlier ones. The
 * collapsed state skips the text, swaps the corner to the plain border and area colors, and flips
 * the button triangle.
 */
using System.Drawing;
using Melnotro.Sch.Painter.Extensions;
using Melnotro.GeometryMaker;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Represents Note object grapg drawer.
    /// </summary>
    public class NoteDrawGraphObject : TextFrameDrawGraphObject
    {                   
        /// <summary>
        /// Create vertices list to perform note background drawing.
        /// </summary>
        /// <param name="boundRect">Bounding rectangle for note.</param>
        /// <returns>Array of vertices to perform note background drawing.</returns>
        private Point[] SetupNoteVerticesArray(Rectangle boundRect)
        {
            // The pentagon is the bounds with the top-right corner cut off 1000000 along both
            // edges. Bounds (0, 0, 5000000, 3000000) give (0,0), (0,3000000), (5000000,3000000),
            // (5000000,1000000) and (4000000,0).
            return new Point[5]
            {
                new Point(boundRect.Left, boundRect.Top),
                new Point(boundRect.Left, boundRect.Bottom),
                new Point(boundRect.Right, boundRect.Bottom),
                new Point(boundRect.Right, boundRect.Top + 1000000),
                new Point(boundRect.Right - 1000000, boundRect.Top)
            };
        }

        /// <summary>
        /// Create corner's vertices to perform note background drawing.
        /// </summary>
        /// <param name="boundRect">Bounding rectangle for note.</param>
        /// <returns>Array of vertices to perform note background drawing.</returns>
        private Point[] SetupNoteCornerVerticesArray(Rectangle boundRect)
        {
            // This triangle fills the cut corner and shares its diagonal with the pentagon's last
            // edge. With the same bounds, the vertices are (4000000,1000000), (4000000,0) and
            // (5000000,1000000).
            return new Point[3]
            {
                new Point(boundRect.Right - 1000000, boundRect.Top + 1000000),
                new Point(boundRect.Right - 1000000, boundRect.Top),
                new Point(boundRect.Right, boundRect.Top + 1000000),
            };
        }

        /// <summary>
        /// Create button's vertices to perform note background drawing depending on it collapsed state.
        /// </summary>
        /// <param name="boundRect">Bounding rectangle for note.</param>
        /// <param name="collapsed">Determines if earlier collapsed state.</param>
        /// <returns>Array of vertices to perform note background drawing.</returns>
        private Point[] SetupNoteCollapseButtonVerticesArray(Rectangle boundRect, bool collapsed)
        {
            // The button sits in a 400000 square inset 100000 from the left and bottom edges. For
            // Left 0 and Bottom 3000000, X runs 100000 to 500000 and Y runs 2500000 to 2900000.
            int buttonLeft = boundRect.Left + 100000;
            int buttonTopDown = boundRect.Bottom - 100000 - 400000;
            int buttonRight = boundRect.Left + 100000 + 400000;
            int buttonBottom = boundRect.Bottom - 100000;
            // Collapsed: the base lies along buttonBottom, and the apex is at the middle X and
            // buttonTopDown + 100000. In the example that is (300000, 2600000).
            if (collapsed)
            {
                return new Point[3]
                {
                    new Point(buttonLeft, buttonBottom),
                    new Point(buttonRight, buttonBottom),
                    new Point((buttonLeft + buttonRight) / 2, buttonTopDown + 100000),
                };
            }
            // Expanded: the base lies along buttonTopDown, and the apex is at buttonBottom -
            // 100000, giving (300000, 2800000) in the example. The triangle therefore points the
            // other way from the collapsed state.
            return new Point[3]
            {
                new Point(buttonLeft, buttonTopDown),
                new Point(buttonRight, buttonTopDown),                
                new Point((buttonLeft + buttonRight) / 2, buttonBottom - 100000),                
            };
        }            

        /// <summary>
        /// Draw abstract note representation to law level graphic drawer.
        /// </summary>
        /// <param name="context">Painter context to use.</param>
        /// <param name="graphObject">Grpahical object representation to get drawing parameters from.</param>
        /// <param name="note">Controller that holds notes' parameters.</param>
        /// <param name="boundRect">Note object bounding rectangle</param>
        /// <param name="color">Border colors.</param>
        /// <param name="areaColor">Area inner colors.</param>
        /// <param name="textColor">Text color.</param>
        /// <param name="font">Text drawing font.</param>
        /// <param name="lineWidth">Border line width.</param>
        private void DrawAbstractNote(ISchPainterContext context, DrawObjectInfo graphObject, SCHInterfaces.INote note,
            Rectangle boundRect, Color color, Color areaColor, Color textColor, Melnotro.GeometryMaker.FontInfo font, int lineWidth)
        {
            // The document area color is the background that every ModifyColor blend below mixes
            // toward.
            Color menuBackground = context.DrawProperties.DocumentAreaColor;                                                
            Color colorA = ColorManager.ModifyColor(75,
                ColorManager.ColorSplit(color, ColorManager.ShadowBase, 0.2), menuBackground);
            // The shadow pen and brush use alpha 125, so the shadow is semi-transparent over
            // whatever lies beneath.
            PenInfo noteBorderPen = GetPenInfo(context, Color.FromArgb(125, colorA), lineWidth, DashStyleInfo.Solid, 1f);
            Color noteBackgroundColor = ColorManager.ModifyColor(85,
                ColorManager.ColorSplit(areaColor, ColorManager.ShadowBase, 0.2), menuBackground);
            BrushInfo noteBackgroundColorBrush = GetBrushInfo(context, Color.FromArgb(125, noteBackgroundColor));
                                                
            Point[] noteBackgroundPointsArray = this.SetupNoteVerticesArray(boundRect);
            // The same vertex array is shifted for the shadow and later shifted back, because the
            // body reuses it. Without the reverse offset, the body would be drawn at the shadow's
            // position.
            PointHelper.Offset(noteBackgroundPointsArray, 200000, -200000);
            FillPolygon(context, noteBackgroundColorBrush, noteBackgroundPointsArray);
            DrawPolygon(context, noteBorderPen, noteBackgroundPointsArray);
                                                
            // This undoes the shadow offset exactly, so the body is drawn at the true bounds over
            // the shadow.
            PointHelper.Offset(noteBackgroundPointsArray, -200000, 200000);
            PenInfo notePen = GetPenInfo(context, color, lineWidth, DashStyleInfo.Solid, 1f);
            BrushInfo noteBrush = GetBrushInfo(context, areaColor);
            FillPolygon(context, noteBrush, noteBackgroundPointsArray);
            DrawPolygon(context, notePen, noteBackgroundPointsArray);

            bool flag = note.GetState_Collapsed();
                        
            // Text is drawn only for an expanded note, inside the bounds inset by the line width
            // plus the note's text margin.
            if (!flag)
            {
                Color note2TextColor = DrawGraphObjectBase.GetDrawingColorForObject(graphObject, context, textColor, menuBackground);
                int margin = note.GetState_TextMargin();
                Rectangle tr = GetTextRect(new Point(boundRect.Left, boundRect.Top), new Point(boundRect.Right, boundRect.Bottom), lineWidth + margin);
                DrawTextFrame(context, note.GetState_Text(), font, tr, note2TextColor, areaColor,
                    note.GetState_Alignment(), note.GetState_WordWrap(), note.GetState_ClipToRect());
            }
                    
            Color note2FootColorA;
            Color note2FootColorB;
            // A collapsed note fills the folded corner with the plain area color and outlines it
            // in the border color. An expanded note uses blends of those colors with a
            // state-adjusted shadow color.
            if ( flag )
            {
                note2FootColorA = areaColor;
                note2FootColorB = color;
            } else {
                Color note2FootFeatureColor = DrawGraphObjectBase.GetDrawingColorForObject(graphObject, context, ColorManager.ShadowBase);
                note2FootColorB = ColorManager.ModifyColor(75,
                    ColorManager.ColorSplit(color, note2FootFeatureColor, 0.2), menuBackground);
                note2FootColorA = ColorManager.ModifyColor(75,
                    ColorManager.ColorSplit(areaColor, note2FootFeatureColor, 0.8), menuBackground);
            }
            // The folded corner is painted after the body and text, so it covers that part of the
            // body.
            Point[] note2FootCornerPoints = this.SetupNoteCornerVerticesArray(boundRect);
            PenInfo note2CornerPen = GetPenInfo(context, note2FootColorB, lineWidth, DashStyleInfo.Solid, 1f);
            BrushInfo note2CornerBrush = GetBrushInfo(context, note2FootColorA);
            FillPolygon(context, note2CornerBrush, note2FootCornerPoints);
            DrawPolygon(context, note2CornerPen, note2FootCornerPoints);
                    
            // The button is painted last, so it stays on top of the body and text. Its shape
            // depends on the collapsed flag.
            Point[] note2FootButtonPoints = this.SetupNoteCollapseButtonVerticesArray(boundRect, flag);                        
            // The button colors are split from the border and area colors with a state-adjusted
            // collapse color, at 0.2 for the outline and 0.8 for the fill.
            Color note2FootFinalColorB = DrawGraphObjectBase.GetDrawingColorForObject(graphObject, context, ColorManager.NoteCollapse);
            Color note2FootFinalColorA = ColorManager.ColorSplit(color, note2FootFinalColorB, 0.2);
            PenInfo note2FootPen = GetPenInfo(context, note2FootFinalColorA, lineWidth, DashStyleInfo.Solid, 1f);
            Color note2FootFinalColor = ColorManager.ColorSplit(areaColor, note2FootFinalColorB, 0.8);
            BrushInfo note2FootBrush = GetBrushInfo(context, note2FootFinalColor);
            FillPolygon(context, note2FootBrush, note2FootButtonPoints);
            DrawPolygon(context, note2FootPen, note2FootButtonPoints);
        }  
                

        /// <inheritdoc />
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {           
            SCHInterfaces.INote objectNote = graphicalObject.DrawObj as SCHInterfaces.INote;
            if (objectNote == null)
                return;
            // In metafile output, notes may be turned off entirely, and collapsed notes have their
            // own separate switch.
            if (context.Settings.IsMetaFile)
            {
                if (!context.Preferences.Get_Metafile_Notes())
                    return;
                if (objectNote.GetState_Collapsed() && !context.Preferences.Get_Metafile_NotesCollapsed())
                    return;
            }
            // Without an owner document, nothing is drawn.
            if (context.DrawProperties.OwnerDocument == null)
                return;
            Rectangle boundsRect = objectNote.GetState_OwnBoundingRectangle().ToRectangle();
            Color color = ColorManager.FromDelphiColor(objectNote.GetState_Color());
            Color areaColor = ColorManager.FromDelphiColor(objectNote.GetState_AreaColor());
            Color textColor = ColorManager.FromDelphiColor(objectNote.GetState_TextColor());
            Melnotro.GeometryMaker.FontInfo font = GetFontInfo(context, objectNote.GetState_FontId());
            // The note's line-width setting is an index into the shared LineWidth table, not a
            // width in coordinates.
            int lineWidth = SchematicConstants.LineWidth[objectNote.GetState_LineWidth()];                        
            DrawAbstractNote(context, graphicalObject, objectNote, boundsRect, color,
                                areaColor, textColor, font, lineWidth);
        }
    }
}
