/*
 * Draws a parameter set marker in one of two forms. The standard form is a pole-and-circle symbol
 * with an "i" and the set's name. The differential-pair form is two mirrored polylines with a
 * shadow copy. DoDraw filters metafile output and calls the base ParametrizedGroupDrawGraphObject
 * drawing first. It then chooses DrawDiffPair or DrawStandard from IsDifferentialPair. The
 * standard symbol takes its sizes from static tables keyed by TParameterSetStyle, with compact
 * entries about a third of the standard ones. The differential pair uses fixed local coordinates
 * placed by a rotation and translation matrix.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Melnotro.GeometryMaker;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Represents graphical <see cref="SCHInterfaces.IParameterSet"/> drawer.
    /// </summary>
    public class ParameterSetDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
        /// <summary>
        /// Pen width of the standard symbol per style. Only these two styles are keys, so any other
        /// style makes the indexer throw KeyNotFoundException at the lookup in DrawStandard.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetLineWidth =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 100000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 33333 }
            };

        /// <summary>
        /// Length of the pole line drawn from the location along the orientation axis.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetLineLength =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 600000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 200000 }
            };

        /// <summary>
        /// Circle radius. Together with the center offset, it makes the circle touch the pole's
        /// end: 1200000 - 600000 = 600000 for standard, and 400000 - 200000 = 200000 for compact,
        /// each equal to the line length.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetCircleRadius =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 600000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 200000 }
            };

        /// <summary>
        /// Distance from the location to the circle center along the orientation axis.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetCircleCenterOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 1200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 400000 }
            };

        /// <summary>
        /// Axis offset of the "i" for eRotate0, eRotate180 and, with 500000 added, eRotate270. For
        /// eRotate0 and eRotate180 it equals the circle center offset, so the "i" lines up with the
        /// circle.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetIOffsetX =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 1200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 400000 }
            };

        /// <summary>
        /// Offset of the "i" across the axis for eRotate0 and eRotate180, or along it for eRotate90
        /// with 200000 added.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetIOffsetY =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 500000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 166666 }
            };

        /// <summary>
        /// Distance from the location to the name text along the orientation axis.
        /// </summary>
        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetTextOffetX =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 2000000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 666666 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParamDefaultLength =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 500000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 166666 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParam000XOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 3200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 1066666 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParam090XOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 400000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 133333 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParam090YOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 2400000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 800000 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParam180XOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 1200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 400000 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParam270XOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 1000000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 333333 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParam270YOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 2200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 733333 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParamYOffset =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 66666 }
            };

        private static readonly Dictionary<Rt_Schematic.TParameterSetStyle, int> ParameterSetParamDeltaYOffset1 =
            new Dictionary<Rt_Schematic.TParameterSetStyle, int>
            {
                { Rt_Schematic.TParameterSetStyle.eParameterSetStandard, 1200000 },
                { Rt_Schematic.TParameterSetStyle.eParameterSetCompact, 400000 }
            };             

        /// <summary>
        /// Drawss <see cref="SCHInterfaces.IParameterSet"/> with its line and direction.
        /// </summary>
        /// <param name="objectInfo">Parameter set graphical representation instance</param>
        /// <param name="paramset">Parameter set to get parameters from.</param>
        /// <param name="context">Context to perfrom painting.</param>
        /// <param name="color">Line color.</param>
        /// <param name="transform">Heaving part transformation matrix.</param>
        /// <param name="x">Heaving part start absciss.</param>
        /// <param name="y">Heaving part start ordinate.</param>
        private void DrawObject(DrawObjectInfo objectInfo, SCHInterfaces.IParameterSet paramset, ISchPainterContext context,
            Color color, Matrix transform, int x, int y)
        {
            // The given color passes through GetDrawingColorForObject for this object before the
            // 100000-wide pen is built.
            Color drawingColor = DrawGraphObjectBase.GetDrawingColorForObject(objectInfo, context, color);
            PenInfo pen = GetPenInfo(context, drawingColor, 100000, DashStyleInfo.Solid, 1f);
            // Upper polyline in local coordinates. It runs along X from 500000 to 2100000 at Y
            // 750000, stepping out to 950000 between X 1100000 and 1500000.
            Point[] points = new[]
            {
                new Point(500000, 750000), new Point(900000, 750000), new Point(1100000, 950000), new Point(1500000, 950000),
                new Point(1700000, 750000), new Point(2100000, 750000)
            };
            // The matrix maps local points into document coordinates, so the same shape serves
            // every orientation.
            transform.TransformPoints(points);
            DrawLines(context, pen, points);
            // The lower polyline mirrors the upper one, stepping from 500000 to 300000. The gap
            // between the lines therefore widens from 250000 at the ends to 650000 in the middle.
            points = new[]
            {
                new Point(500000, 500000), new Point(900000, 500000), new Point(1100000, 300000), new Point(1500000, 300000),
                new Point(1700000, 500000), new Point(2100000, 500000)
            };
            transform.TransformPoints(points);
            DrawLines(context, pen, points);
            // Only the lower line's start point is transformed, to give the far end of the
            // connector.
            points = new Point[1] { new Point(500000, 500000) };
            transform.TransformPoints(points);
            // The connector, drawn with a zero-width pen, joins the set's location to the start of
            // the lower polyline.
            pen = GetPenInfo(context, drawingColor, 0, DashStyleInfo.Solid, 1f);
            DrawLine(context, pen, x, y, points[0].X, points[0].Y);
        }

        /// <summary>
        /// Draws <see cref="SCHInterfaces.IParameterSet"/> in its differential pair representation.
        /// </summary>
        /// <param name="objectInfo">Parameter set graphical representation instance</param>
        /// <param name="paramset">Parameter set to get parameters from.</param>
        /// <param name="context">Context to perfrom painting.</param>
        private void DrawDiffPair(DrawObjectInfo objectInfo, SCHInterfaces.IParameterSet paramset, ISchPainterContext context)
        {
            // Without an owner document, neither pass is drawn.
            if ( context.DrawProperties.OwnerDocument == null )
                return;
            Color color = ColorManager.FromDelphiColor(paramset.GetState_Color());
            rt_basic.TLocation location = paramset.GetState_Location();
            // RotateBy90Angle maps the orientation to an angle, which Matrix.Rotate treats as
            // degrees.
            int angle = SchematicConstants.RotateBy90Angle[paramset.GetState_Orientation()];                                                
            // Matrix operations prepend by default, so points are rotated first, then shifted by
            // (100000, -100000), then moved to the location. The shadow's shift is therefore not
            // rotated with the symbol.
            Matrix matrix = new Matrix();
            matrix.Translate(location.X, location.Y);
            matrix.Translate(100000f, -100000f);
            matrix.Rotate(angle);
            // The shadow pass runs first, with the color darkened and then blended toward the
            // document area color, so the main pass paints over it.
            DrawObject(objectInfo, paramset, context, ColorManager.ModifyColor(64, ColorManager.ApplyDark(color, 128), 
                context.DrawProperties.DocumentAreaColor), matrix, location.X, location.Y);
            // A fresh matrix without the shadow shift places the main copy exactly at the
            // location.
            matrix = new Matrix();
            matrix.Translate(location.X, location.Y);
            matrix.Rotate(angle);
            // Both passes start their connector at the unshifted location, so the shadow's
            // connector ends at the shifted symbol.
            DrawObject(objectInfo, paramset, context, color, matrix, location.X, location.Y);
        }
                

        private void DrawStandard(SCHInterfaces.IParameterSet paramset, ISchPainterContext context)
        {
            // The style selects the row in every table lookup below.
            Rt_Schematic.TParameterSetStyle paramsetStyle = paramset.GetState_Style();
            rt_basic.TLocation location = paramset.GetState_Location();
            int x = location.X;
            int y = location.Y;
            Color color = ColorManager.FromDelphiColor(paramset.GetState_Color());
            PenInfo parameterSetLinePen = GetPenInfo(context, color, ParameterSetLineWidth[paramsetStyle], DashStyleInfo.Solid, 1f);
            string text = paramset.GetState_Name();
            // The name uses the horizontal system font, and the "i" uses font id 1.
            Melnotro.GeometryMaker.FontInfo systemFont = GetFontInfo(context, context.Settings.HorizontalSysFontId);
            Melnotro.GeometryMaker.FontInfo iFont = GetFontInfo(context, 1);            
            BrushInfo textBrush = GetBrushInfo(context, color);            
            // The name is measured once. Its height centres it on the axis for eRotate0 and
            // eRotate180, and its width right-aligns it for eRotate180.
            Size textSize = MeasureString(context, text, systemFont);
            // Each case draws the pole and circle along one axis, but all text stays unrotated at
            // eRotate0.
            switch (paramset.GetState_Orientation())
            {
                case Rt_Schematic.TRotationBy90.eRotate0:
                    // For a standard set at (0, 0), this draws a line to (600000, 0) and a circle
                    // of radius 600000 centred at (1200000, 0).
                    DrawLine(context, parameterSetLinePen, x, y, x + ParameterSetLineLength[paramsetStyle], y);
                    DrawCircle(context, parameterSetLinePen, x + ParameterSetCircleCenterOffset[paramsetStyle], y,
                        ParameterSetCircleRadius[paramsetStyle]);
                    // The "i" and name appear only for the standard style, and never in optimized
                    // rendering.
                    if (paramsetStyle != Rt_Schematic.TParameterSetStyle.eParameterSetCompact 
                        && !context.Settings.Optimized)
                    {
                        // The "i" is centred above the circle center, at (x + 1200000, y - 500000)
                        // for standard.
                        DrawSingleLineText(context, x + ParameterSetIOffsetX[paramsetStyle],
                            y - ParameterSetIOffsetY[paramsetStyle], "i", iFont, textBrush,
                            TextAlignment.Center | TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                        // The name starts 2000000 past the location, and its Y is moved by half
                        // its height to sit on the axis line.
                        DrawSingleLineText(context, x + ParameterSetTextOffetX[paramsetStyle],
                            y - textSize.Height / 2, text, systemFont, textBrush,
                            TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                    }
                    break;
                case Rt_Schematic.TRotationBy90.eRotate90:    
                    // eRotate90 runs the pole and circle toward increasing Y.
                    DrawLine(context, parameterSetLinePen, x, y, x, y + ParameterSetLineLength[paramsetStyle]);
                    DrawCircle(context, parameterSetLinePen, x, y + ParameterSetCircleCenterOffset[paramsetStyle], 
                        ParameterSetCircleRadius[paramsetStyle]);
                    if (paramsetStyle != Rt_Schematic.TParameterSetStyle.eParameterSetCompact
                        && !context.Settings.Optimized)
                    {
                        // For standard, the "i" sits at y + 700000 on the pole's axis.
                        DrawSingleLineText(context, x, y + ParameterSetIOffsetY[paramsetStyle] + 200000, "i",
                            iFont, textBrush, TextAlignment.Center | TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                        // The name is centred on x at y + 2000000.
                        DrawSingleLineText(context, x, y + ParameterSetTextOffetX[paramsetStyle], text,
                            systemFont, textBrush, TextAlignment.Center | TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                    }
                    break;                
                case Rt_Schematic.TRotationBy90.eRotate180:
                    // eRotate180 mirrors eRotate0 toward decreasing X.
                    DrawLine(context, parameterSetLinePen, x, y, x - ParameterSetLineLength[paramsetStyle], y);
                    DrawCircle(context, parameterSetLinePen, x - ParameterSetCircleCenterOffset[paramsetStyle], y, 
                        ParameterSetCircleRadius[paramsetStyle]);
                    if (paramsetStyle != Rt_Schematic.TParameterSetStyle.eParameterSetCompact 
                        && !context.Settings.Optimized)
                    {
                        DrawSingleLineText(context, x - ParameterSetIOffsetX[paramsetStyle], 
                            y - ParameterSetIOffsetY[paramsetStyle], "i", iFont, textBrush, 
                            TextAlignment.Center | TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                        // Subtracting the measured width makes the name end, rather than start,
                        // 2000000 before the location.
                        DrawSingleLineText(context, x - ParameterSetTextOffetX[paramsetStyle] - textSize.Width, 
                            y - textSize.Height / 2, text, systemFont, textBrush, 
                            TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                    }
                    break;                
                case Rt_Schematic.TRotationBy90.eRotate270:               
                    // eRotate270 runs the pole and circle toward decreasing Y.
                    DrawLine(context, parameterSetLinePen, x, y, x, y - ParameterSetLineLength[paramsetStyle]);
                    DrawCircle(context, parameterSetLinePen, x, y - ParameterSetCircleCenterOffset[paramsetStyle],
                        ParameterSetCircleRadius[paramsetStyle]);
                    if (paramsetStyle != Rt_Schematic.TParameterSetStyle.eParameterSetCompact 
                        && !context.Settings.Optimized)
                    {
                        // For standard, the "i" sits at y - 1700000, beyond the circle center at y
                        // - 1200000.
                        DrawSingleLineText(context, x, y - ParameterSetIOffsetX[paramsetStyle] - 500000, "i", 
                            iFont, textBrush, TextAlignment.Center | TextAlignment.Bottom, Rt_Schematic.TRotationBy90.eRotate0);
                        // Only this case uses Center alignment alone for the name, without Bottom.
                        DrawSingleLineText(context, x, y - ParameterSetTextOffetX[paramsetStyle], text, 
                            systemFont, textBrush, TextAlignment.Center, Rt_Schematic.TRotationBy90.eRotate0);
                    }
                    break;
            }
        }

        /// <inheritdoc />
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {            
            // Metafile output with parameter sets disabled draws nothing, including the base
            // drawing.
            if (context.Settings.IsMetaFile && !context.Preferences.Get_Metafile_ParameterSets())
                return;
            SCHInterfaces.IParameterSet paramset = graphicalObject.DrawObj as SCHInterfaces.IParameterSet;
            if (paramset == null)
                return;
            // The base group drawing runs first, so the marker below is painted over it.
            base.DoDraw(graphicalObject, context);
            if (paramset.IsDifferentialPair())            
                DrawDiffPair(graphicalObject, paramset, context);            
            else            
                DrawStandard(paramset, context);
        }

        /// <inheritdoc />
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (context.Settings.IsMetaFile && !context.Preferences.Get_Metafile_ParameterSets())
                return;
            // Objects that are not parameter sets get no guide lines at all.
            if (!(graphicalObject.DrawObj is SCHInterfaces.IParameterSet))
                return;
            PenInfo pen = GetGuideLinePenInfo(context, graphicalObject);
            Rectangle region = graphicalObject.NonAccessibleChildrenBounds;
            // The frame around the non-accessible children bounds is drawn before the base guide
            // lines, which is the opposite order to the no-ERC drawer.
            DrawRectangle(context, pen, region);
            base.DrawGuideLines(graphicalObject, context);
        }
    }
}
