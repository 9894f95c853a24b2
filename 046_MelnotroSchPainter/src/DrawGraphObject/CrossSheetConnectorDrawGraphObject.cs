/*
 * Paints a cross-sheet connector as a short stem from its location plus two chevrons placed 700000
 * units out along its orientation, with its display string beyond them. Draw gets an empty
 * geometry group keyed by the object's unique identifier, then sends the base drawing and any
 * contained spatial children into that group. DoDraw emits the chevrons, the optional name and the
 * stem, and the connector's style decides both the stem length and which way the chevrons point.
 * DrawGuideLines outlines the children bounds.
 */
namespace Melnotro.Sch.Painter.DrawGraphObject
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using rt_basic;
    using Rt_Schematic;
    using SCHInterfaces;
    using Melnotro.GeometryMaker;
    using ICrossSheetConnector = SCHInterfaces.ICrossSheetConnector;

    public class CrossSheetConnectorDrawGraphObject : LabelDrawGraphObject
    {
        #region Private methods

        /// <summary>
        /// Places the display string at or past the far end of the chevrons. For R0 and R180 the
        /// anchor is 1400000 out along X and 500000 off in Y; for R90 and R270 it is 1200000 out
        /// along Y on the same X. Text is always drawn unrotated at R0, using the horizontal system
        /// font from settings and the connector's colour, so only the alignment changes to keep the
        /// text on the outer side. Example for R0 at (0,0): anchor (1400000, -500000),
        /// bottom-aligned.
        /// </summary>
        private void DisplayName(ISchPainterContext context, ICrossSheetConnector connector, TRotationBy90 orientation, int x, int y)
        {
            TextAlignment alignment;
            int nx = 0;
            int ny = 0;

            switch (orientation)
            {
                case TRotationBy90.R180:
                    alignment = TextAlignment.Right | TextAlignment.Bottom;
                    nx = x - 700000 - 700000;
                    ny = y - 500000;
                    break;
                case TRotationBy90.R90:
                    alignment = TextAlignment.Center | TextAlignment.Bottom;
                    nx = x;
                    ny = y + 700000 + 500000;
                    break;
                case TRotationBy90.R270:
                    alignment = TextAlignment.Center;
                    nx = x;
                    ny = y - 700000 - 500000;
                    break;
                // The default branch covers R0 and any value not listed above.
                default:
                    alignment = TextAlignment.Bottom;
                    nx = x + 700000 + 700000;
                    ny = y - 500000;
                    break;
            }

            FontInfo fontInfo = GetFontInfo(context, context.Settings.HorizontalSysFontId);
            BrushInfo brushInfo = GetBrushInfo(context, connector.GetState_Color());

            DrawSingleLineText(context,
                               nx,
                               ny,
                               connector.GetState_DisplayString(),
                               fontInfo,
                               brushInfo,
                               alignment,
                               TRotationBy90.R0,
                               true);
        }

        #endregion Private methods

        #region Public methods

        public override void Draw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles,
            bool allowGuideLines, bool ignoreEnableDraw)
        {
            string upId = grafObject.GetUniqueIdentifier(context);

            IGeometryGroupContext upCtx;
            // When no empty group can be had for this identifier, neither the connector nor its
            // children are drawn.
            if (!context.Graphics.CreateOrFindEmptyGroup(context.DrawGroup, upId, out upCtx))
                return;

            // Everything below draws into the cloned context, so it lands in the new group and not
            // in the outer context.DrawGroup.
            ISchPainterContext newContext = context.CloneWithNewGroup(upCtx);

            base.Draw(grafObject, newContext, allowHandles, allowGuideLines, ignoreEnableDraw);

            // Only container objects have children to draw; other objects stop after the base
            // drawing.
            var basicContainer = grafObject.DrawObj as ISch_BasicContainer;
            if (basicContainer == null)
                return;

            // Each child in SpatialObjectsSet is shown through Export_ToScreen_Show into the new
            // group with the same handle and guide-line flags. Its DrawObjectInfo is looked up
            // with the outer context while drawing uses newContext, and the last argument is
            // passed as false.
            IterateContainer(basicContainer, container => Export_ToScreen_Show(newContext,
                DrawObjectInfo.GetObjectInfo(context, container as IGraphicalObject), allowHandles, allowGuideLines,
                ignoreEnableDraw, false), SchematicConstants.SpatialObjectsSet);
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var connector = graphicalObject.DrawObj as ICrossSheetConnector;
            if (connector == null)
                return;

            TLocation l = connector.GetState_Location();
            int x = l.X;
            int y = l.Y;

            TCrossSheetConnectorStyle style = connector.GetCrossSheetConnectorStyle();

            // Stem length depends on style: 700000 for Flag, which reaches the point where the two
            // chevrons meet, and 200000 otherwise, which reaches the tip of the inner chevron.
            int xDistance;
            if (style == TCrossSheetConnectorStyle.Flag)
            {
                xDistance = 700000;
            }
            else
            {
                xDistance = 200000;
            }

            TRotationBy90 orientation = connector.GetState_Orientation();

            int endXPoint;
            int endYPoint;

            // The stem end moves along +X, -X, +Y or -Y for R0, R180, R90 and R270 respectively.
            switch (orientation)
            {
                case TRotationBy90.R180:
                    endXPoint = x - xDistance;
                    endYPoint = y;
                    break;
                case TRotationBy90.R90:
                    endXPoint = x;
                    endYPoint = y + xDistance;
                    break;
                case TRotationBy90.R270:
                    endXPoint = x;
                    endYPoint = y - xDistance;
                    break;
                default:
                    endXPoint = x + xDistance;
                    endYPoint = y;
                    break;
            }

            // xDistance is reused as the chevron depth: +500000 for Flag and -500000 otherwise,
            // and this sign flips the direction both chevrons point.
            xDistance = 500000;

            if (style != TCrossSheetConnectorStyle.Flag)
            {
                xDistance = -xDistance;
            }

            // Every stroke of the connector uses this one solid pen, 100000 wide, in the
            // connector's colour.
            PenInfo penInfo = GetPenInfo(context, connector.GetState_Color(),
                100000, DashStyleInfo.Solid);

            // Each case draws two chevrons, each as two lines from a tip to arms 500000 to either
            // side. For R0 with Flag the tips are at x+700000 and x+1200000 with arms 500000
            // nearer the location, so both chevrons point away from it. For other styles the tips
            // are at x+700000 and x+200000 with arms 500000 further out, so both point back toward
            // the location.
            switch (orientation)
            {
                case TRotationBy90.R180:
                    DrawLine(context, penInfo, x - 700000, y,
                        x - 700000 + xDistance, y - 500000);
                    DrawLine(context, penInfo, x - 700000, y,
                        x - 700000 + xDistance, y + 500000);

                    DrawLine(context, penInfo, x - 700000 - xDistance, y,
                        x - 700000, y - 500000);
                    DrawLine(context, penInfo, x - 700000 - xDistance, y,
                        x - 700000, y + 500000);
                    break;

                case TRotationBy90.R90:
                    DrawLine(context, penInfo, x, y + 700000,
                        x - 500000, y + 700000 - xDistance);
                    DrawLine(context, penInfo, x, y + 700000,
                        x + 500000, y + 700000 - xDistance);

                    DrawLine(context, penInfo, x, y + 700000 + xDistance,
                        x - 500000, y + 700000);
                    DrawLine(context, penInfo, x, y + 700000 + xDistance,
                        x + 500000, y + 700000);
                    break;

                case TRotationBy90.R270:
                    DrawLine(context, penInfo, x, y - 700000,
                        x - 500000, y - 700000 + xDistance);
                    DrawLine(context, penInfo, x, y - 700000,
                        x + 500000, y - 700000 + xDistance);

                    DrawLine(context, penInfo, x, y - 700000 - xDistance,
                        x - 500000, y - 700000);
                    DrawLine(context, penInfo, x, y - 700000 - xDistance,
                        x + 500000, y - 700000);
                    break;

                default:
                    DrawLine(context, penInfo, x + 700000, y,
                        x + 700000 - xDistance, y - 500000);
                    DrawLine(context, penInfo, x + 700000, y,
                        x + 700000 - xDistance, y + 500000);

                    DrawLine(context, penInfo, x + 700000 + xDistance, y,
                        x + 700000, y - 500000);
                    DrawLine(context, penInfo, x + 700000 + xDistance, y,
                        x + 700000, y + 500000);
                    break;
            }

            // The name is skipped when the Optimized setting is on; the stem is drawn either way.
            if (!context.Settings.Optimized)
            {
                DisplayName(context, connector, orientation, x, y);
            }

            DrawLine(context, penInfo, x, y, endXPoint, endYPoint);
        }

        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // Guide lines outline NonAccessibleChildrenBounds rather than the connector's own
            // shape.
            Rectangle bounds = graphicalObject.NonAccessibleChildrenBounds;

            PenInfo penInfo = GetGuideLinePenInfo(context, graphicalObject);
            DrawRectangle(context, penInfo, bounds);
        }

        #endregion Public methods
    }
}
