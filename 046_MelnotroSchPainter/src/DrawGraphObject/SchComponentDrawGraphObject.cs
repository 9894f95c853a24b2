/*
 * Paints a schematic component and its variant overlays inside a geometry group made for each
 * object. Draw finds or creates that group and then calls InternalDraw. InternalDraw writes
 * color-override and emphasis flags into the shared context.Settings. It then draws either the
 * variant's substitute component, posed like the host, or the host's own spatial children. After
 * that it clears the flags and adds variant markings (hatch, cross, gray box, text), selected-pin
 * handles, an error marker and virtual parameters. Handle positions for drawing and for hit
 * testing all come from NonAccessibleChildrenBounds through PrepareGraphicalHandlesLocation.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    using System.Drawing;
    using Melnotro.GeometryMaker;
    using Rt_Schematic;
    using rt_basic;
    using SCHInterfaces;
    using TSize = Rt_Schematic.TSize;

    /// <summary>
    /// Overrides drawing, handle drawing, guide lines and hit testing of the parametrized group
    /// base for objects whose DrawObj is an ISchComponent.
    /// </summary>
    public class SchComponentDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
        /// <summary>
        /// Eight points on the bounding rectangle: the four corners and the four edge midpoints.
        /// Selection handles and hit testing use only the corners; DrawBackGroundHandles uses all
        /// eight.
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


        /// <summary>
        /// Fills rect with parallel diagonal lines spaced 500000 units apart, each joining two
        /// edges of the rectangle. If width or height is under 500000, the first loop draws
        /// nothing. Square 0..1200000 trace: the first loop draws (500000,0)-(0,500000) and
        /// (1000000,0)-(0,1000000). The middle loops are skipped. The last loop draws
        /// (700000,1200000)-(1200000,700000) and (200000,1200000)-(1200000,200000).
        /// </summary>
        private void DrawHatchedRect45(ISchPainterContext context, Rectangle rect, PenInfo pen)
        {
            // pt walks down the main diagonal from the top-left corner; its X marks a point on the
            // top edge and its Y a point on the left edge.
            Point pt = new Point(rect.Left + 500000, rect.Top + 500000);
            // Covers the top-left triangle and stops as soon as either coordinate leaves the
            // rectangle.
            while (pt.X < rect.Right && pt.Y < rect.Bottom)
            {
                DrawLine(context, pen, pt.X, rect.Top, rect.Left, pt.Y);
                pt.X += 500000;
                pt.Y += 500000;
            }
            // Runs only when the rectangle is wider than tall: pt.Y has passed Bottom, and offset
            // is that overshoot, so each line's lower end slides along the bottom edge.
            int offset = pt.Y - rect.Bottom;
            while (pt.X < rect.Right)
            {
                DrawLine(context, pen, pt.X, rect.Top, rect.Left + offset, rect.Bottom);
                pt.X += 500000;
                offset += 500000;
            }
            // Runs only when the rectangle is taller than wide. The second loop cannot have run
            // then, because it needs pt.Y already past Bottom, so at most one of the two middle
            // loops draws.
            offset = pt.X - rect.Right;
            while (pt.Y < rect.Bottom)
            {
                DrawLine(context, pen, rect.Left, pt.Y, rect.Right, rect.Top + offset);
                offset += 500000;
                pt.Y += 500000;
            }
            // The overshoot past Right and Bottom shifts the end points of the last loop so they
            // land on the bottom and right edges.
            int overflowX = (pt.X - rect.Right);
            int overflowY = (pt.Y - rect.Bottom);
            // Steps back one spacing so the last loop walks back toward the top-left and covers
            // the bottom-right corner region.
            pt.X -= 500000;
            pt.Y -= 500000;
            while (pt.X > rect.Left && pt.Y > rect.Top)
            {
                DrawLine(context, pen, pt.X - overflowX, rect.Bottom, rect.Right, pt.Y - overflowY);
                pt.X -= 500000;
                pt.Y -= 500000;
            }
        }

        /// <summary>
        /// Same four-phase hatch as DrawHatchedRect45 in the other diagonal direction. pt starts
        /// one spacing in from the bottom-left corner and Y decreases, so lines first join the
        /// bottom and left edges. Phases 2 and 3 are again mutually exclusive.
        /// </summary>
        private void DrawHatchedRect135(ISchPainterContext context, Rectangle rect, PenInfo pen)
        {
            Point pt = new Point(rect.Left + 500000, rect.Bottom - 500000);
            while (pt.X < rect.Right && pt.Y > rect.Top)
            {
                DrawLine(context, pen, pt.X, rect.Bottom, rect.Left, pt.Y);
                pt.X += 500000;
                pt.Y -= 500000;
            }
            // Overshoot above Top, used to slide each line's upper end along the top edge when the
            // rectangle is wider than tall.
            int offset = rect.Top - pt.Y;
            while (pt.X < rect.Right)
            {
                DrawLine(context, pen, rect.Left + offset, rect.Top, pt.X, rect.Bottom);
                pt.X += 500000;
                offset += 500000;
            }
            // Only draws when the rectangle is taller than wide; lines then run from the right
            // edge to the left edge.
            offset = pt.X - rect.Right;
            while (pt.Y > rect.Top)
            {
                DrawLine(context, pen, rect.Right, rect.Bottom - offset, rect.Left, pt.Y);
                offset += 500000;
                pt.Y -= 500000;
            }
            // The Y overshoot is measured against Top here because pt.Y moves upward in this
            // direction.
            int overflowX = (pt.X - rect.Right);
            int overflowY = (pt.Y - rect.Top);
            pt.X -= 500000;
            pt.Y += 500000;
            while (pt.X > rect.Left && pt.Y < rect.Bottom)
            {
                DrawLine(context, pen, pt.X - overflowX, rect.Top, rect.Right, pt.Y - overflowY);
                pt.X -= 500000;
                pt.Y += 500000;
            }
        }

        /// <summary>
        /// Base handles first, then the four corner handles. The brush depends on the object,
        /// unlike DrawBackGroundHandles, which forces SelectionState.None.
        /// </summary>
        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            base.DrawGraphicalHandles(graphicalObject, context);
            Handles handlesLocation = PrepareGraphicalHandlesLocation(graphicalObject);
            BrushInfo graphicalHandleBrush = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo graphicalHandlePen = GetGraphicalHandlePen(context);
            DrawGraphicalHandle(context, handlesLocation.LocationRightTop, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationLeftBottom, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationLeftTop, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationRightBottom, graphicalHandleBrush, graphicalHandlePen);
        }

        /// <summary>
        /// Midpoints use integer division, so with Top 0 and Bottom 5 the mid Y is 2.
        /// </summary>
        private Handles PrepareGraphicalHandlesLocation(DrawObjectInfo graphicalObject)
        {
            Rectangle nonAccessibleChildrenBounds = graphicalObject.NonAccessibleChildrenBounds;
            return new Handles
            {
                LocationRightTop = new Point(nonAccessibleChildrenBounds.Right, nonAccessibleChildrenBounds.Top),
                LocationLeftBottom = new Point(nonAccessibleChildrenBounds.Left, nonAccessibleChildrenBounds.Bottom),
                LocationLeftTop = new Point(nonAccessibleChildrenBounds.Left, nonAccessibleChildrenBounds.Top),
                LocationRightBottom = new Point(nonAccessibleChildrenBounds.Right, nonAccessibleChildrenBounds.Bottom),
                LocationLeftMidY = new Point(nonAccessibleChildrenBounds.Left, (nonAccessibleChildrenBounds.Bottom + nonAccessibleChildrenBounds.Top) / 2),
                LocationRightMidY = new Point(nonAccessibleChildrenBounds.Right, (nonAccessibleChildrenBounds.Bottom + nonAccessibleChildrenBounds.Top) / 2),
                LocationMidXTop = new Point((nonAccessibleChildrenBounds.Left + nonAccessibleChildrenBounds.Right) / 2, nonAccessibleChildrenBounds.Top),
                LocationMidXBottom = new Point((nonAccessibleChildrenBounds.Left + nonAccessibleChildrenBounds.Right) / 2, nonAccessibleChildrenBounds.Bottom)
            };
        }

        /// <summary>
        /// Returns NotHit for anything that is not an ISchComponent. For a selected component, the
        /// four corner handles, the same ones DrawGraphicalHandles paints, are tested before the
        /// base hit test. A click on a handle therefore reports Graphic even where the base test
        /// would say otherwise.
        /// </summary>
        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            ISchComponent schComponent;
            if ((schComponent = (graphObject.DrawObj as ISchComponent)) == null)
            {
                return THitTestResult.NotHit;
            }
            if (schComponent.GetState_Selection())
            {
                Handles handlesLocation = PrepareGraphicalHandlesLocation(graphObject);
                if (context.Settings.IsPointOnHandle(handlesLocation.LocationRightTop, x, y))
                {
                    return THitTestResult.Graphic;
                }
                if (context.Settings.IsPointOnHandle(handlesLocation.LocationLeftBottom, x, y))
                {
                    return THitTestResult.Graphic;
                }
                if (context.Settings.IsPointOnHandle(handlesLocation.LocationLeftTop, x, y))
                {
                    return THitTestResult.Graphic;
                }
                if (context.Settings.IsPointOnHandle(handlesLocation.LocationRightBottom, x, y))
                {
                    return THitTestResult.Graphic;
                }
            }
            return base.HitTest(context, graphObject, hitTester, x, y);
        }

        /// <summary>
        /// Marks a variant component that is expected but absent, using a thin single-direction
        /// hatch. Dark gray is the fallback color that GetDrawingColorForObject may replace
        /// depending on the object's state.
        /// </summary>
        private void DrawMissing(ISchPainterContext context, DrawObjectInfo drawObject, ISchComponent comp)
        {
            Rectangle nonAccessibleChildrenBounds = drawObject.NonAccessibleChildrenBounds;
            Color color = GetDrawingColorForObject(drawObject, context, Color.DarkGray);
            PenInfo penInfo = GetPenInfo(context, color, SchematicConstants.LineWidth[TSize.Smallest], DashStyleInfo.Solid, 1f);
            DrawHatchedRect45(context, nonAccessibleChildrenBounds, penInfo);
        }

        /// <summary>
        /// Draws the two corner-to-corner diagonals of the bounds with a medium-width pen, red by
        /// default.
        /// </summary>
        private void DrawCross(ISchPainterContext context, DrawObjectInfo drawObject, ISchComponent comp)
        {
            Rectangle nonAccessibleChildrenBounds = drawObject.NonAccessibleChildrenBounds;
            Color color = GetDrawingColorForObject(drawObject, context, Color.Red);
            PenInfo penInfo = GetPenInfo(context, color, SchematicConstants.LineWidth[TSize.Medium], DashStyleInfo.Solid, 1f);
            DrawLine(context, penInfo, nonAccessibleChildrenBounds.Left, nonAccessibleChildrenBounds.Top, nonAccessibleChildrenBounds.Right, nonAccessibleChildrenBounds.Bottom);
            DrawLine(context, penInfo, nonAccessibleChildrenBounds.Left, nonAccessibleChildrenBounds.Bottom, nonAccessibleChildrenBounds.Right, nonAccessibleChildrenBounds.Top);
        }

        /// <summary>
        /// An outline plus hatching in both diagonal directions gives a cross-hatched gray box.
        /// </summary>
        private void DrawGrayBox(ISchPainterContext context, DrawObjectInfo drawObject, ISchComponent comp)
        {
            Rectangle nonAccessibleChildrenBounds = drawObject.NonAccessibleChildrenBounds;
            Color color = GetDrawingColorForObject(drawObject, context, Color.DarkGray);
            PenInfo penInfo = GetPenInfo(context, color, SchematicConstants.LineWidth[TSize.Smallest], DashStyleInfo.Solid, 1f);
            DrawRectangle(context, penInfo, nonAccessibleChildrenBounds);
            DrawHatchedRect45(context, nonAccessibleChildrenBounds, penInfo);
            DrawHatchedRect135(context, nonAccessibleChildrenBounds, penInfo);
        }

        /// <summary>
        /// Draws the variant option's text centered horizontally on the bounds; null or empty text
        /// draws nothing. The font ID is built from the option's size, underline, italic, bold,
        /// strike-out and font name, with 0 as the second argument.
        /// </summary>
        private void DrawText(ISchPainterContext context, DrawObjectInfo drawObject, ISchComponent comp, RT_Workspace.IVariantOption variantOption)
        {
            string text = variantOption.DM_SCHText();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            int fontID = context.FontManager.GetFontID(variantOption.DM_SCHTextSize(), 0, variantOption.DM_SCHTextUnderline(), variantOption.DM_SCHTextItalic(), variantOption.DM_SCHTextBold(), variantOption.DM_SCHTextStrikeOut(), variantOption.DM_SCHTextFontName());
            Rectangle nonAccessibleChildrenBounds = drawObject.NonAccessibleChildrenBounds;
            FontInfo fontInfo = GetFontInfo(context, fontID);
            Size size = MeasureString(context, text, fontInfo, false);
            Color drawingColorForObject = GetDrawingColorForObject(drawObject, context, ColorManager.FromDelphiColor(variantOption.DM_SCHTextColor()));
            int x = (nonAccessibleChildrenBounds.Left + nonAccessibleChildrenBounds.Right) / 2;
            // Y is the vertical center moved by half the measured text height. With Top 0, Bottom
            // 2000000 and a height of 400000, y is 1200000.
            int y = (nonAccessibleChildrenBounds.Top + nonAccessibleChildrenBounds.Bottom + size.Height) / 2;
            DrawSingleLineText(context, x, y, text, fontInfo, GetBrushInfo(context, drawingColorForObject, true), TextAlignment.Center, TRotationBy90.r0, true);
        }

        /// <summary>
        /// Draws all eight handle points with a brush for SelectionState.None. InternalDraw calls
        /// it when at least one child pin is selected.
        /// </summary>
        private void DrawBackGroundHandles(ISchPainterContext context, DrawObjectInfo grafObject)
        {
            Handles handlesLocation = PrepareGraphicalHandlesLocation(grafObject);
            BrushInfo graphicalHandleBrush = GetGraphicalHandleBrush(context, grafObject, SelectionState.None);
            PenInfo graphicalHandlePen = GetGraphicalHandlePen(context);
            DrawGraphicalHandle(context, handlesLocation.LocationRightTop, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationLeftBottom, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationLeftTop, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationRightBottom, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationLeftMidY, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationRightMidY, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationMidXTop, graphicalHandleBrush, graphicalHandlePen);
            DrawGraphicalHandle(context, handlesLocation.LocationMidXBottom, graphicalHandleBrush, graphicalHandlePen);
        }

        /// <summary>
        /// Draws objects in list order, so any sorting must be done by the caller beforehand.
        /// </summary>
        private void DrawGraphics(ISchPainterContext context, List<DrawObjectInfo> objects, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                DrawGraphObjectBase.Export_ToScreen_Show(context, objects[i], allowHandles, allowGuideLines, ignoreEnableDraw, false);
            }
        }

        /// <summary>
        /// Nothing is drawn when CreateOrFindEmptyGroup returns false. Otherwise all output goes
        /// through a context cloned onto the group keyed by the object's unique identifier.
        /// Junctions are drawn after the component body.
        /// </summary>
        public override void Draw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            string uniqueIdentifier = grafObject.GetUniqueIdentifier(context);
            IGeometryGroupContext geometryGroupContext;
            if (context.Graphics.CreateOrFindEmptyGroup(context.DrawGroup, uniqueIdentifier, out geometryGroupContext))
            {
                ISchPainterContext groupContext = context.CloneWithNewGroup(geometryGroupContext);
                InternalDraw(grafObject, groupContext, allowHandles, allowGuideLines, ignoreEnableDraw);
                DrawJunctions(grafObject, groupContext);
            }
        }

        /// <summary>
        /// Callback for IterateContainer. Null items, which include children that are not
        /// IGraphicalObject, are skipped. Objects whose ObjectId is in exclude are left out; an
        /// empty exclude array adds everything.
        /// </summary>
        private void BuildDrawList(ISchPainterContext context, TObjectId[] exclude, List<DrawObjectInfo> objects, IGraphicalObject obj)
        {
            if (obj == null)
            {
                return;
            }
            DrawObjectInfo objectInfo = DrawObjectInfo.GetObjectInfo(context, obj);
            if (exclude.Length == 0 || !exclude.Contains(objectInfo.ObjectId))
            {
                objects.Add(objectInfo);
            }
        }

        /// <summary>
        /// Does nothing for non-components. The override and emphasis flags set here live on
        /// context.Settings and affect every object drawn until they are cleared further down.
        /// </summary>
        private void InternalDraw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            ISchComponent schComponent;
            if ((schComponent = (grafObject.DrawObj as ISchComponent)) == null)
            {
                return;
            }
            RT_Workspace.IVariantOption state_VariantOption = schComponent.GetState_VariantOption();
            // The component's own override colors take precedence. Next comes a variant option,
            // which paints everything in one color. Otherwise overriding is switched off.
            if (schComponent.GetState_OverideColors())
            {
                context.Settings.OverrideColors = true;
                context.Settings.OveridePinColor = ColorManager.FromDelphiColor(schComponent.GetState_PinColor());
                context.Settings.OverideLineColor = ColorManager.FromDelphiColor(schComponent.GetState_Color());
                context.Settings.OverideAreaColor = ColorManager.FromDelphiColor(schComponent.GetState_AreaColor());
            }
            else if (state_VariantOption != null)
            {
                context.Settings.OverrideColors = true;
                // Without an owner document the sheet area color is used; otherwise the document's
                // area color. Both pass through GetCompilationMaskedColor.
                if (context.DrawProperties.OwnerDocument == null)
                {
                    context.Settings.OveridePinColor = ColorManager.GetCompilationMaskedColor(ColorManager.SheetArea);
                }
                else
                {
                    context.Settings.OveridePinColor = ColorManager.GetCompilationMaskedColor(context.DrawProperties.DocumentAreaColor);
                }
                // After adjustment by GetDrawingColorForObject, one color is applied to pins,
                // lines and areas alike.
                context.Settings.OveridePinColor = GetDrawingColorForObject(grafObject, context, context.Settings.OveridePinColor);
                context.Settings.OverideLineColor = context.Settings.OveridePinColor;
                context.Settings.OverideAreaColor = context.Settings.OveridePinColor;
            }
            else
            {
                context.Settings.OverrideColors = false;
            }
            // Generic components are drawn emphasized, and the flag is cleared again with the
            // color override.
            context.Settings.Emphasize = schComponent.IsGenericComponent();
            bool variantDrawn = false;
            bool hasVariantComponent = schComponent.GetState_HasVariantComponent();
            ISchComponent variantComponent = schComponent.GetState_VariantComponent();

            // Copies display state from the host into the variant component so it renders the same
            // part, field display, mode, hidden pins and orientation.
            if (hasVariantComponent && variantComponent != null)
            {
                variantComponent.SetState_CurrentPartID(schComponent.GetState_CurrentPartID());
                variantComponent.SetState_DisplayFieldNames(schComponent.GetState_DisplayFieldNames());
                variantComponent.SetState_ShowHiddenFields(schComponent.GetState_ShowHiddenFields());
                variantComponent.SetState_DisplayMode(schComponent.GetState_DisplayMode());
                variantComponent.SetState_ShowHiddenPins(schComponent.GetState_ShowHiddenPins());
                variantComponent.SetState_Orientation(schComponent.GetState_Orientation());
                // Mirror toggles, so it is applied only when the two mirror states differ. The
                // flip is about the variant's own location, before it is moved.
                if (schComponent.GetState_IsMirrored() != variantComponent.GetState_IsMirrored())
                {
                    variantComponent.Mirror(variantComponent.GetState_Location());
                }
                TLocation state_Location = schComponent.GetState_Location();
                // Moved to the host's location so its children draw where the host is.
                variantComponent.MoveToXY(state_Location.X, state_Location.Y);

                var drawList = new List<DrawObjectInfo>();
                // The variant's spatial objects are drawn minus the types listed in
                // objectsToKeepOriginal, which come from the host below instead.
                IterateContainer(variantComponent as ISch_BasicContainer, x => BuildDrawList(context, objectsToKeepOriginal, drawList, x as IGraphicalObject), SchematicConstants.SpatialObjectsSet, TIterationDepth.Selected, true);
                SortDrawList(drawList);
                DrawGraphics(context, drawList, allowHandles, allowGuideLines, ignoreEnableDraw);

                variantDrawn = true;
                // Puts the variant back at the origin, unmirrored and at r0 orientation, so the
                // next draw starts from that pose before copying the host's state again.
                variantComponent.MoveToXY(0, 0);
                if (variantComponent.GetState_IsMirrored())
                {
                    variantComponent.Mirror(variantComponent.GetState_Location());
                }
                variantComponent.SetState_Orientation(TRotationBy90.r0);
            }

            if (variantDrawn)
            {
                // With a variant drawn, the host contributes only objects whose types are in
                // objectsToKeepOriginal, drawn unsorted.
                var drawList = new List<DrawObjectInfo>();
                IterateContainer(schComponent as ISch_BasicContainer, x => BuildDrawList(context, new TObjectId[0], drawList, x as IGraphicalObject), new TObjectSet(objectsToKeepOriginal), TIterationDepth.Selected, true);
                DrawGraphics(context, drawList, allowHandles, allowGuideLines, ignoreEnableDraw);
            }
            else
            {
                // Without a variant, the host's own spatial objects are sorted and drawn.
                var drawList = new List<DrawObjectInfo>();
                IterateContainer(schComponent as ISch_BasicContainer, x => BuildDrawList(context, new TObjectId[0], drawList, x as IGraphicalObject), SchematicConstants.SpatialObjectsSet, TIterationDepth.Selected, true);
                SortDrawList(drawList);
                DrawGraphics(context, drawList, allowHandles, allowGuideLines, ignoreEnableDraw);
            }

            // Cleared before the overlays so the markings and error display use their own colors
            // rather than the override.
            context.Settings.OverrideColors = false;
            context.Settings.Emphasize = false;
            // Overlays go into a group named "VarComponentGroup" under the current draw group.
            // They are drawn when a variant component is flagged but null, or when a variant
            // option exists.
            if (hasVariantComponent && variantComponent == null || state_VariantOption != null)
            {
                var group = context.Graphics.CreateOrFindGroup(context.DrawGroup, "VarComponentGroup");
                var currentContext = context.CloneWithNewGroup(group);
                if (hasVariantComponent && variantComponent == null)
                {
                    DrawMissing(currentContext, grafObject, schComponent);
                }
                if (state_VariantOption != null)
                {
                    if (state_VariantOption.DM_SCHUseGraphics())
                    {
                        // Any graphics value other than Cross produces the gray box.
                        if (state_VariantOption.DM_SCHGraphics() == RT_Workspace.TVariantGraphics.Cross)
                        {
                            DrawCross(currentContext, grafObject, schComponent);
                        }
                        else
                        {
                            DrawGrayBox(currentContext, grafObject, schComponent);
                        }
                    }
                    if (state_VariantOption.DM_SCHUseText())
                    {
                        DrawText(currentContext, grafObject, schComponent, state_VariantOption);
                    }
                }
            }

            // Counts selected pins among direct children only; one selected pin is enough to draw
            // the background handles.
            int pinCount = 0;
            IterateContainer(schComponent as ISch_BasicContainer, x => {
                if ((x as ISchPin)?.GetState_Selection() ?? false)
                {
                    pinCount++;
                }
            }, new TObjectSet(TObjectId.ePin), TIterationDepth.Children, true);

            if (pinCount > 0)
            {
                DrawBackGroundHandles(context, grafObject);
            }
            // The error marker needs four conditions: a non-None error kind, the component's
            // display-error flag, a non-optimized context and DisplayErrors enabled.
            if (schComponent.GetState_ErrorKind() != RT_Workspace.TErrorKind.None && schComponent.GetState_DisplayError() && !context.Settings.Optimized && context.Settings.DisplayErrors)
            {
                DrawError(grafObject, context);
            }
            DrawVirtualParameters(schComponent as ISchVirtualParametersContainer, context);
        }

        /// <summary>
        /// After the base guide lines, outlines the component bounds, but only when selections are
        /// displayed.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            base.DrawGuideLines(graphicalObject, context);
            if (context.Settings.DisplaySelections)
            {
                Rectangle nonAccessibleChildrenBounds = graphicalObject.NonAccessibleChildrenBounds;
                PenInfo guideLinePenInfo = GetGuideLinePenInfo(context, graphicalObject);
                DrawRectangle(context, guideLinePenInfo, nonAccessibleChildrenBounds);
            }
        }

        /// <summary>
        /// Object types treated two ways: excluded from the variant's draw list, and the only types
        /// drawn from the host when a variant is drawn.
        /// </summary>
        private readonly TObjectId[] objectsToKeepOriginal;
    }
}
