using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using WinPoint = System.Windows.Point;
using WinRect = System.Windows.Rect;

namespace Melnotro.Sch.Painter
{
    /// <summary>
    /// Base drawer of every schematic object. Drawing happens in schematic coordinates (Y up) into
    /// the context's draw group, which records geometry for GeometryMaker to present later; the
    /// helpers below turn the painter's int points and rectangles into that geometry. Drawers are
    /// shared between all objects of a kind, so they keep no per-object state.
    /// </summary>
    public class DrawGraphObjectBase : IDrawGraphObject
    {
        /// <summary>Size of a graphical handle, in schematic units.</summary>
        protected const int GraphicalHandleSize = 300000;

        #region Drawing an object

        /// <summary>
        /// Draws the object unless drawing is disabled for it (ignoreEnableDraw overrides that),
        /// then its selection when it is selected.
        /// </summary>
        public virtual void Draw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            if (grafObject?.DrawObj == null || context == null)
            {
                return;
            }
            if (!ignoreEnableDraw && !grafObject.EnableDraw)
            {
                return;
            }
            DoDraw(grafObject, context);
            // Error marks are drawn for objects the compiler flagged, when errors are shown.
            if ((context.Settings == null || context.Settings.DisplayErrors) && grafObject.DrawObj.GetState_DisplayError())
            {
                DrawError(grafObject, context);
            }
            if (grafObject.Selected && (context.Settings == null || context.Settings.DisplaySelections))
            {
                DrawSelection(grafObject, context, allowHandles, allowGuideLines);
            }
        }

        public virtual void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
        }

        public virtual void DrawSelection(DrawObjectInfo graphicalObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines)
        {
            if (allowGuideLines)
            {
                DrawGuideLines(graphicalObject, context);
            }
            if (allowHandles)
            {
                DrawGraphicalHandles(graphicalObject, context);
            }
        }

        /// <summary>
        /// The default guide line is the object's own bounding rectangle.
        /// </summary>
        public virtual void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var rect = graphicalObject.OwnBoundingRectangle;
            DrawRectangle(context, GetGuideLinePenInfo(context, graphicalObject), rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        public virtual void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
        }

        public virtual void DrawWorkSpace(ISchDocument doc, ISchPainterContext context)
        {
        }

        public virtual void DrawAreaAroundSheet(ISchDocument doc, ISchPainterContext context)
        {
        }

        /// <summary>
        /// The default test is the object's own bounding rectangle.
        /// </summary>
        public virtual THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int argX, int argY)
        {
            var rect = graphObject.OwnBoundingRectangle;
            bool inside = argX >= Math.Min(rect.Left, rect.Right) && argX <= Math.Max(rect.Left, rect.Right)
                          && argY >= Math.Min(rect.Bottom, rect.Top) && argY <= Math.Max(rect.Bottom, rect.Top);
            return inside ? THitTestResult.eHitTest_Move : THitTestResult.eHitTest_Fail;
        }

        public virtual void Export_ToScreen_InvertedCutoutSegment(ISchPainterContext context, IGraphicalObject graphObject, int segmentIndex,
            Point start, Point stop, bool drawBox, bool drawMarkers)
        {
            var pen = GetPenInfo(context, ColorManager.ActiveSelectionHandle, 0, DashStyleInfo.Dash);
            DrawLine(context, pen, start.X, start.Y, stop.X, stop.Y);
            if (drawBox)
            {
                DrawRectangle(context, pen, Math.Min(start.X, stop.X), Math.Max(start.Y, stop.Y), Math.Max(start.X, stop.X), Math.Min(start.Y, stop.Y));
            }
            if (drawMarkers)
            {
                var brush = GetBrushInfo(context, ColorManager.ActiveSelectionHandle);
                FillCircle(context, brush, start.X, start.Y);
                FillCircle(context, brush, stop.X, stop.Y);
            }
        }

        public virtual void DrawHotSpots(IGraphicalObject graphicalObject, ISchPainterContext context)
        {
        }

        public virtual void DrawError(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
        }

        protected virtual Color GetGuidlineColor(ISchPainterContext context, DrawObjectInfo obj)
        {
            return context?.DrawProperties?.SelectionColor.IsEmpty == false ? context.DrawProperties.SelectionColor : ColorManager.ActiveSelectionHandle;
        }

        protected virtual SelectionState GetSelectionState(ISchPainterContext context, DrawObjectInfo obj)
        {
            if (obj == null || !obj.Selected)
            {
                return SelectionState.None;
            }
            return ReferenceEquals(context?.DrawProperties?.FirstSelectedObj, obj.DrawObj) ? SelectionState.FirstSelected : SelectionState.MultiSelected;
        }

        #endregion

        #region Static entry points

        /// <summary>
        /// Draws one object with the drawer registered for its kind.
        /// </summary>
        public static void Export_ToScreen_Show(ISchPainterContext context, DrawObjectInfo objectInfo, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            Export_ToScreen_Show(context, objectInfo, allowHandles, allowGuideLines, ignoreEnableDraw, false);
        }

        /// <summary>
        /// backgroundChanged asks for the object to be redrawn even when its group already holds
        /// geometry; the drawers clear their own groups, so it needs no handling here.
        /// </summary>
        public static void Export_ToScreen_Show(ISchPainterContext context, DrawObjectInfo objectInfo, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw, bool backgroundChanged)
        {
            if (objectInfo?.DrawObj == null)
            {
                return;
            }
            GraphicsFactory.GetGraphicalObjectDrawing(objectInfo.ObjectId).Draw(objectInfo, context, allowHandles, allowGuideLines, ignoreEnableDraw);
        }

        /// <summary>
        /// Draws the selection of every selected object of the document.
        /// </summary>
        public static void Export_ToScreen_SelectedOnly(ISchPainterContext context, ISchDocument document)
        {
            var selected = document?.GetState_SelectedObjects();
            if (selected == null)
            {
                return;
            }
            for (int i = 0; i < selected.Count(); i++)
            {
                var info = DrawObjectInfo.GetObjectInfo(context, selected.At(i));
                if (info?.DrawObj != null)
                {
                    GraphicsFactory.GetGraphicalObjectDrawing(info.ObjectId).DrawSelection(info, context, true, true);
                }
            }
        }

        public static void Export_ToScreen_Workspace(ISchPainterContext context, ISchDocument document)
        {
            if (document == null)
            {
                return;
            }
            GraphicsFactory.GetGraphicalObjectDrawing(document.GetState_ObjectId()).DrawWorkSpace(document, context);
        }

        public static THitTestResult GetState_HitTestResult(ISchPainterContext context, IGraphicalObject graphicalObject, ISCHHitTester hitTester, int x, int y)
        {
            var info = DrawObjectInfo.GetObjectInfo(context, graphicalObject);
            if (info?.DrawObj == null)
            {
                return THitTestResult.eHitTest_Fail;
            }
            return GraphicsFactory.GetGraphicalObjectDrawing(info.ObjectId).HitTest(context, info, hitTester, x, y);
        }

        /// <summary>
        /// Calls the action for each child of the container in the object set, at the depth
        /// given, through the container's own iterator.
        /// </summary>
        public static void IterateContainer(ISch_BasicContainer container, Action<ISch_BasicContainer> action, TObjectSet objectSet,
            TIterationDepth depth = TIterationDepth.eIterateFirstLevel, bool includeInvisible = false)
        {
            if (container == null || action == null)
            {
                return;
            }
            var iterator = container.SchIterator_Create();
            if (iterator == null)
            {
                return;
            }
            try
            {
                iterator.AddFilter_ObjectSet(ref objectSet);
                iterator.SetState_IterationDepth(depth);
                for (var item = iterator.FirstSchObject(); item != null; item = iterator.NextSchObject())
                {
                    action(item);
                }
            }
            finally
            {
                container.SchIterator_Destroy(ref iterator);
            }
        }

        /// <summary>
        /// Draw order: objects keep their order, except that the wider kinds (areas and images)
        /// go first so lines and text stay on top of them.
        /// </summary>
        protected static void SortDrawList(List<DrawObjectInfo> drawList)
        {
            if (drawList == null || drawList.Count < 2)
            {
                return;
            }
            var ordered = drawList.Select((info, index) => new { info, index })
                .OrderBy(x => IsBackgroundKind(x.info.ObjectId) ? 0 : 1)
                .ThenBy(x => x.index)
                .Select(x => x.info)
                .ToList();
            drawList.Clear();
            drawList.AddRange(ordered);
        }

        private static bool IsBackgroundKind(TObjectId objectId)
        {
            return objectId == TObjectId.eRectangle || objectId == TObjectId.eRoundRectangle || objectId == TObjectId.eImage
                   || objectId == TObjectId.eTemplate || objectId == TObjectId.eBlanket;
        }

        /// <summary>
        /// Comment threads are shown unless the preferences say otherwise; there is no such
        /// preference here, so they are shown.
        /// </summary>
        public static bool GetShowCommentThreads() => true;

        /// <summary>
        /// The colour an object is drawn in: its own colour, faded toward the area colour when
        /// the object is dimmed, masked or disabled.
        /// </summary>
        public static Color GetDrawingColorForObject(DrawObjectInfo objectInfo, ISchPainterContext context, Color color)
        {
            return GetDrawingColorForObject(objectInfo, context, color, context?.DrawProperties?.DocumentAreaColor ?? Color.White);
        }

        public static Color GetDrawingColorForObject(DrawObjectInfo objectInfo, ISchPainterContext context, uint color)
        {
            return GetDrawingColorForObject(objectInfo, context, ColorManager.FromDelphiColor(color));
        }

        /// <summary>
        /// Host (Delphi BGR) colours: the object colour and the area colour it fades toward.
        /// </summary>
        public static Color GetDrawingColorForObject(DrawObjectInfo objectInfo, ISchPainterContext context, uint color, uint areaColor)
        {
            return GetDrawingColorForObject(objectInfo, context, ColorManager.FromDelphiColor(color), ColorManager.FromDelphiColor(areaColor));
        }

        public static Color GetDrawingColorForObject(DrawObjectInfo objectInfo, ISchPainterContext context, Color color, Color areaColor)
        {
            var settings = context?.Settings;
            if (settings != null && settings.OverrideColors && !settings.OverideLineColor.IsEmpty)
            {
                color = settings.OverideLineColor;
            }
            if (objectInfo == null)
            {
                return color;
            }
            if (areaColor.IsEmpty)
            {
                areaColor = Color.White;
            }
            if (objectInfo.Disabled)
            {
                return ColorManager.ModifyColor(settings?.FilteredObjectsBlend ?? SchematicConstants.DefaultFilteredBlendLevel, ColorManager.Disabled, areaColor);
            }
            if (objectInfo.CompilationMasked)
            {
                return ColorManager.GetCompilationMaskedColor(areaColor);
            }
            if (objectInfo.Dimmed)
            {
                return ColorManager.ModifyColor(settings?.FilteredObjectsBlend ?? SchematicConstants.DefaultFilteredBlendLevel, color, areaColor);
            }
            return color;
        }

        /// <summary>
        /// Virtual parameters are engine objects of their own; each is drawn like any other object.
        /// </summary>
        public static void DrawVirtualParameters(ISchVirtualParametersContainer container, ISchPainterContext context)
        {
            if (container == null)
            {
                return;
            }
            int count = container.GetVirtualParametersCount();
            for (int i = 0; i < count; i++)
            {
                if (container.GetVirtualParameter(i) is IGraphicalObject parameter)
                {
                    Export_ToScreen_Show(context, DrawObjectInfo.GetObjectInfo(context, parameter), false, false, false, false);
                }
            }
        }

        #endregion

        #region Colours, pens, brushes and fonts

        /// <summary>
        /// The error colour the compiler gave the object, red when it gave none.
        /// </summary>
        protected Color GetErrorColorForObject(DrawObjectInfo objectInfo, ISchPainterContext context)
        {
            uint errorColor = objectInfo?.DrawObj?.GetState_ErrorColor() ?? 0;
            return GetDrawingColorForObject(objectInfo, context, errorColor == 0 ? Color.Red : ColorManager.FromDelphiColor(errorColor));
        }

        /// <summary>
        /// Dimmed objects are blended with the filtered-objects level; others are drawn opaque.
        /// </summary>
        protected int GetBlendLevelForObject(DrawObjectInfo objectInfo, ISchPainterContext context)
        {
            if (objectInfo != null && (objectInfo.Dimmed || objectInfo.CompilationMasked))
            {
                return context?.Settings?.FilteredObjectsBlend ?? SchematicConstants.DefaultFilteredBlendLevel;
            }
            return 0;
        }

        /// <summary>
        /// Width is in schematic units; 0 gives the thinnest line.
        /// </summary>
        protected PenInfo GetPenInfo(ISchPainterContext context, Color color)
        {
            return GetPenInfo(context, color, 0, DashStyleInfo.Solid);
        }

        protected PenInfo GetPenInfo(ISchPainterContext context, Color color, int width)
        {
            return GetPenInfo(context, color, width, DashStyleInfo.Solid);
        }

        protected PenInfo GetPenInfo(ISchPainterContext context, Color color, int width, DashStyleInfo dashStyle, float minWidth)
        {
            return new PenInfo(color, Math.Max(0, width), dashStyle, minWidth);
        }

        /// <summary>
        /// Colours given as host (Delphi BGR) values.
        /// </summary>
        protected PenInfo GetPenInfo(ISchPainterContext context, uint color, int width, DashStyleInfo dashStyle)
        {
            return GetPenInfo(context, ColorManager.FromDelphiColor(color), width, dashStyle);
        }

        protected PenInfo GetPenInfo(ISchPainterContext context, uint color)
        {
            return GetPenInfo(context, ColorManager.FromDelphiColor(color));
        }

        protected PenInfo GetPenInfo(ISchPainterContext context, uint color, int width)
        {
            return GetPenInfo(context, ColorManager.FromDelphiColor(color), width);
        }

        protected BrushInfo GetBrushInfo(ISchPainterContext context, uint color)
        {
            return GetBrushInfo(context, ColorManager.FromDelphiColor(color));
        }

        protected PenInfo GetPenInfo(ISchPainterContext context, Color color, int width, DashStyleInfo dashStyle)
        {
            return new PenInfo(color, Math.Max(0, width), dashStyle, 1f);
        }

        protected PenInfo GetPenInfo(ISchPainterContext context, Color color, double width, DashStyleInfo dashStyle)
        {
            return new PenInfo(color, Math.Max(0, width), dashStyle, 1f);
        }

        protected BrushInfo GetBrushInfo(ISchPainterContext context, Color color)
        {
            return new BrushInfo(color);
        }

        /// <summary>
        /// With keepAlpha false the colour is made opaque.
        /// </summary>
        protected BrushInfo GetBrushInfo(ISchPainterContext context, Color color, bool keepAlpha)
        {
            return new BrushInfo(keepAlpha ? color : Color.FromArgb(255, color));
        }

        protected PenInfo GetGuideLinePenInfo(ISchPainterContext context, DrawObjectInfo objectInfo)
        {
            return GetPenInfo(context, GetGuidlineColor(context, objectInfo), 0, DashStyleInfo.Dash);
        }

        protected PenInfo GetGraphicalHandlePen(ISchPainterContext context)
        {
            return GetPenInfo(context, ColorManager.HandleBorder, 0, DashStyleInfo.Solid);
        }

        protected BrushInfo GetGraphicalHandleBrush(ISchPainterContext context, DrawObjectInfo objectInfo)
        {
            return GetGraphicalHandleBrush(context, objectInfo, GetSelectionState(context, objectInfo));
        }

        /// <summary>
        /// The first selected object has red handles, the others the selection colour.
        /// </summary>
        protected BrushInfo GetGraphicalHandleBrush(ISchPainterContext context, DrawObjectInfo objectInfo, SelectionState state)
        {
            var color = state == SelectionState.FirstSelected ? ColorManager.ActiveSelectionHandle : GetGuidlineColor(context, objectInfo);
            return GetBrushInfo(context, color);
        }

        /// <summary>
        /// A schematic font as geometry font: its point size times 100000 schematic units, its own
        /// rotation. Unknown ids (or no font manager) give the 10 point system font.
        /// </summary>
        protected FontInfo GetFontInfo(ISchPainterContext context, int fontId)
        {
            var cache = context?.DrawProperties?.FontCache;
            if (cache != null && cache.TryGetValue(fontId, out var cached))
            {
                return cached;
            }
            int size = SchematicConstants.DefaultFontSize, rotation = 0;
            bool underline = false, italic = false, bold = false, strikeOut = false;
            string name = "Times New Roman";
            context?.FontManager?.GetFontSpec(fontId, ref size, ref rotation, ref underline, ref italic, ref bold, ref strikeOut, ref name);
            if (size <= 0)
            {
                size = SchematicConstants.DefaultFontSize;
            }
            var font = new FontInfo(size * 100000f, rotation, bold, italic, underline, strikeOut, string.IsNullOrEmpty(name) ? "Times New Roman" : name);
            if (cache != null)
            {
                cache[fontId] = font;
            }
            return font;
        }

        /// <summary>
        /// Width and height of the text in schematic units.
        /// </summary>
        protected Size MeasureString(ISchPainterContext context, string text, FontInfo font)
        {
            return MeasureString(context, text, font, false);
        }

        /// <summary>
        /// With includeExtent the size includes the font's full extent (ascent and descent).
        /// </summary>
        protected Size MeasureString(ISchPainterContext context, string text, FontInfo font, bool includeExtent)
        {
            if (string.IsNullOrEmpty(text) || font == null)
            {
                return Size.Empty;
            }
            if (context?.Graphics != null)
            {
                var size = context.Graphics.MeasureString(text, font, includeExtent);
                return new Size((int)Math.Round(size.X), (int)Math.Round(size.Y));
            }
            // Without a geometry maker each character counts as 0.6 of the font height.
            return new Size((int)Math.Round(text.Length * font.Size * 0.6), (int)Math.Round(font.Size));
        }

        /// <summary>
        /// A grey-level copy of the picture.
        /// </summary>
        protected Image GetGrayScale(Image image)
        {
            if (image == null)
            {
                return null;
            }
            var bitmap = new Bitmap(image.Width, image.Height);
            using (var source = new Bitmap(image))
            {
                for (int y = 0; y < source.Height; y++)
                {
                    for (int x = 0; x < source.Width; x++)
                    {
                        bitmap.SetPixel(x, y, ColorManager.GetStateGrayLevel(source.GetPixel(x, y)));
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Shift is not observed by the painter; drawing never depends on it.
        /// </summary>
        protected bool ShiftPressed() => false;

        #endregion

        #region Primitives

        protected void DrawLine(ISchPainterContext context, PenInfo pen, int x1, int y1, int x2, int y2)
        {
            context.DrawGroup.DrawLine(pen, x1, y1, x2, y2);
        }

        protected void DrawLine(ISchPainterContext context, PenInfo pen, double x1, double y1, double x2, double y2)
        {
            context.DrawGroup.DrawLine(pen, x1, y1, x2, y2);
        }

        protected void DrawLine(ISchPainterContext context, PenInfo pen, Point p1, Point p2)
        {
            context.DrawGroup.DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
        }

        protected void DrawLines(ISchPainterContext context, PenInfo pen, IEnumerable<Point> points)
        {
            var array = ToWindowsPoints(points);
            if (array.Length >= 2)
            {
                context.DrawGroup.DrawLines(pen, array);
            }
        }

        protected void DrawPolygon(ISchPainterContext context, PenInfo pen, IEnumerable<Point> points)
        {
            var array = ToWindowsPoints(points);
            if (array.Length >= 2)
            {
                context.DrawGroup.DrawPolygon(pen, array);
            }
        }

        protected void FillPolygon(ISchPainterContext context, BrushInfo brush, IEnumerable<Point> points)
        {
            var array = ToWindowsPoints(points);
            if (array.Length >= 3)
            {
                context.DrawGroup.FillPolygon(brush, array);
            }
        }

        protected void DrawRectangle(ISchPainterContext context, PenInfo pen, int x1, int y1, int x2, int y2)
        {
            context.DrawGroup.DrawRectangle(pen, x1, y1, x2, y2);
        }

        /// <summary>
        /// A System.Drawing rectangle in schematic units: X/Y is the left-bottom corner, the height
        /// goes up.
        /// </summary>
        protected void DrawRectangle(ISchPainterContext context, PenInfo pen, Rectangle rect)
        {
            context.DrawGroup.DrawRectangle(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        protected void DrawRectangle(ISchPainterContext context, PenInfo pen, Basic.TCoordRect rect)
        {
            context.DrawGroup.DrawRectangle(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        protected void FillRectangle(ISchPainterContext context, BrushInfo brush, int x1, int y1, int x2, int y2)
        {
            context.DrawGroup.FillRectangle(brush, x1, y1, x2, y2);
        }

        protected void FillRectangle(ISchPainterContext context, BrushInfo brush, Rectangle rect)
        {
            context.DrawGroup.FillRectangle(brush, rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        protected void DrawRoundedRectangle(ISchPainterContext context, PenInfo pen, int x1, int y1, int x2, int y2, int rx, int ry)
        {
            context.DrawGroup.DrawRoundedRectangle(pen, x1, y1, x2, y2, rx, ry);
        }

        protected void FillRoundedRectangle(ISchPainterContext context, BrushInfo brush, int x1, int y1, int x2, int y2, int rx, int ry)
        {
            context.DrawGroup.FillRoundedRectangle(brush, x1, y1, x2, y2, rx, ry);
        }

        /// <summary>
        /// Arc about (x, y) with radii rx and ry, from startAngle to endAngle in degrees
        /// counter-clockwise.
        /// </summary>
        protected void DrawArc(ISchPainterContext context, PenInfo pen, double x, double y, double rx, double ry, double startAngle, double endAngle)
        {
            context.DrawGroup.DrawArc(pen, x, y, 2 * rx, 2 * ry, startAngle, endAngle);
        }

        /// <summary>
        /// Ellipse about the centre (x, y) with full width and height.
        /// </summary>
        protected void DrawEllipse(ISchPainterContext context, PenInfo pen, double x, double y, double width, double height)
        {
            context.DrawGroup.DrawEllipse(pen, x, y, width, height);
        }

        protected void FillEllipse(ISchPainterContext context, BrushInfo brush, double x, double y, double width, double height)
        {
            context.DrawGroup.FillEllipse(brush, x, y, width, height);
        }

        /// <summary>
        /// Circle about (x, y); without a radius the small marker radius is used.
        /// </summary>
        protected void DrawCircle(ISchPainterContext context, PenInfo pen, double x, double y, double radius = SchematicConstants.SmallHandleSize * 25000)
        {
            context.DrawGroup.DrawEllipse(pen, x, y, 2 * radius, 2 * radius);
        }

        protected void FillCircle(ISchPainterContext context, BrushInfo brush, double x, double y, double radius = SchematicConstants.SmallHandleSize * 25000)
        {
            context.DrawGroup.FillEllipse(brush, x, y, 2 * radius, 2 * radius);
        }

        /// <summary>
        /// A filled circle with an outline; size is the diameter.
        /// </summary>
        protected void DrawColoredCircle(ISchPainterContext context, double x, double y, double size, PenInfo pen, BrushInfo brush)
        {
            if (brush != null)
            {
                context.DrawGroup.FillEllipse(brush, x, y, size, size);
            }
            if (pen != null)
            {
                context.DrawGroup.DrawEllipse(pen, x, y, size, size);
            }
        }

        /// <summary>
        /// A square handle centred on the location, filled and outlined; its size does not change
        /// with the zoom.
        /// </summary>
        protected void DrawGraphicalHandle(ISchPainterContext context, Point location, BrushInfo brush, PenInfo pen)
        {
            if (brush != null)
            {
                context.DrawGroup.FillFixedRectangle(brush, location.X, location.Y, GraphicalHandleSize, GraphicalHandleSize);
            }
            if (pen != null)
            {
                context.DrawGroup.DrawFixedRectangle(pen, location.X, location.Y, GraphicalHandleSize, GraphicalHandleSize);
            }
        }

        protected void DrawGraphicalHandle(ISchPainterContext context, TLocation location, BrushInfo brush, PenInfo pen)
        {
            DrawGraphicalHandle(context, new Point(location.X, location.Y), brush, pen);
        }

        /// <summary>
        /// A zig-zag along the segment, used to mark errors; one tooth every 100000 units.
        /// </summary>
        protected void DrawZigZag(ISchPainterContext context, int x1, int y1, int x2, int y2, Color color)
        {
            const int step = 100000;
            double dx = x2 - x1, dy = y2 - y1;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length < 1)
            {
                return;
            }
            int teeth = Math.Max(1, (int)(length / step));
            double ux = dx / length, uy = dy / length;
            double nx = -uy * step / 2, ny = ux * step / 2;
            var points = new List<Point>();
            for (int i = 0; i <= teeth; i++)
            {
                double t = length * i / teeth;
                double side = i % 2 == 0 ? 0 : 1;
                points.Add(new Point((int)Math.Round(x1 + ux * t + nx * side), (int)Math.Round(y1 + uy * t + ny * side)));
            }
            DrawLines(context, GetPenInfo(context, color, 0, DashStyleInfo.Solid), points);
        }

        #endregion

        #region Text

        /// <summary>
        /// One line of text anchored at (x, y): the alignment tells which point of the text box
        /// the anchor is (left/centre/right, bottom/top), the orientation turns the text about it.
        /// </summary>
        protected void DrawSingleLineText(ISchPainterContext context, int x, int y, string text, FontInfo font, BrushInfo brush,
            TextAlignment alignment, TRotationBy90 orientation, bool clearBackground = false)
        {
            if (string.IsNullOrEmpty(text) || font == null || brush == null)
            {
                return;
            }
            var size = MeasureString(context, text, font);
            double left = x, bottom = y;
            if ((alignment & TextAlignment.Center) == TextAlignment.Center)
            {
                left = x - size.Width / 2.0;
            }
            else if ((alignment & TextAlignment.Right) == TextAlignment.Right)
            {
                left = x - size.Width;
            }
            if ((alignment & TextAlignment.Bottom) != TextAlignment.Bottom)
            {
                // Top alignment: the anchor is the top of the text.
                bottom = y - size.Height;
            }
            int degrees = orientation.ToDegrees();
            // The text box's top-left corner, turned about the anchor.
            var topLeft = Rotate(left, bottom + size.Height, x, y, degrees);
            if (clearBackground)
            {
                var corners = new[]
                {
                    Rotate(left, bottom, x, y, degrees), Rotate(left + size.Width, bottom, x, y, degrees),
                    Rotate(left + size.Width, bottom + size.Height, x, y, degrees), topLeft
                };
                var area = context.DrawProperties?.DocumentAreaColor ?? Color.White;
                context.DrawGroup.FillPolygon(GetBrushInfo(context, area.IsEmpty ? Color.White : area), corners);
            }
            var drawFont = degrees == 0 ? font : font.GetRotated(font.Rotation + degrees);
            context.DrawGroup.DrawString(text, drawFont, brush, topLeft.X, topLeft.Y);
        }

        /// <summary>
        /// Text whose characters after a backslash are overlined (negated signal names such as
        /// "R\S\T\"): the backslashes are not drawn, a line is drawn over each marked run.
        /// </summary>
        protected void DrawTextWithOverline(ISchPainterContext context, int x, int y, string text, FontInfo font, Color color,
            TextAlignment alignment, TRotationBy90 orientation)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var plain = new System.Text.StringBuilder();
            var overlined = new List<bool>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && plain.Length > 0)
                {
                    overlined[overlined.Count - 1] = true;
                    continue;
                }
                plain.Append(text[i]);
                overlined.Add(false);
            }
            string shown = plain.ToString();
            var brush = GetBrushInfo(context, color);
            DrawSingleLineText(context, x, y, shown, font, brush, alignment, orientation);
            if (!overlined.Contains(true))
            {
                return;
            }
            var size = MeasureString(context, shown, font);
            double left = x;
            if ((alignment & TextAlignment.Center) == TextAlignment.Center)
            {
                left = x - size.Width / 2.0;
            }
            else if ((alignment & TextAlignment.Right) == TextAlignment.Right)
            {
                left = x - size.Width;
            }
            double bottom = (alignment & TextAlignment.Bottom) == TextAlignment.Bottom ? y : y - size.Height;
            double top = bottom + size.Height;
            int degrees = orientation.ToDegrees();
            var pen = GetPenInfo(context, color, 0, DashStyleInfo.Solid);
            int start = -1;
            for (int i = 0; i <= shown.Length; i++)
            {
                bool marked = i < shown.Length && overlined[i];
                if (marked && start < 0)
                {
                    start = i;
                }
                else if (!marked && start >= 0)
                {
                    double from = left + MeasureString(context, shown.Substring(0, start), font).Width;
                    double to = left + MeasureString(context, shown.Substring(0, i), font).Width;
                    var a = Rotate(from, top, x, y, degrees);
                    var b = Rotate(to, top, x, y, degrees);
                    context.DrawGroup.DrawLine(pen, a.X, a.Y, b.X, b.Y);
                    start = -1;
                }
            }
        }

        /// <summary>
        /// Text in a rectangle: the area is filled (unless its colour is empty), the lines are
        /// broken at line breaks and, with word wrap, at spaces to fit the width, and aligned
        /// left, centred or right. With clipping, lines below the rectangle are left out.
        /// </summary>
        protected void DrawTextFrame(ISchPainterContext context, string text, FontInfo font, Rectangle rect, Color textColor, Color areaColor,
            THorizontalAlign alignment, bool wordWrap, bool clipToRect)
        {
            int left = rect.Left, right = rect.Right;
            int top = Math.Max(rect.Top, rect.Bottom), bottom = Math.Min(rect.Top, rect.Bottom);
            if (!areaColor.IsEmpty && areaColor.A > 0)
            {
                context.DrawGroup.FillRectangle(GetBrushInfo(context, areaColor), left, top, right, bottom);
            }
            if (string.IsNullOrEmpty(text) || font == null)
            {
                return;
            }
            var brush = GetBrushInfo(context, textColor);
            int width = Math.Abs(right - left);
            int y = top;
            foreach (var line in BreakLines(context, text, font, width, wordWrap))
            {
                var size = MeasureString(context, line.Length == 0 ? " " : line, font);
                if (clipToRect && y - size.Height < bottom)
                {
                    break;
                }
                int x;
                TextAlignment align;
                switch (alignment)
                {
                    case THorizontalAlign.eHorizontalCentreAlign:
                        x = (left + right) / 2;
                        align = TextAlignment.Center;
                        break;
                    case THorizontalAlign.eRightAlign:
                        x = Math.Max(left, right);
                        align = TextAlignment.Right;
                        break;
                    default:
                        x = Math.Min(left, right);
                        align = TextAlignment.Left;
                        break;
                }
                DrawSingleLineText(context, x, y, line, font, brush, align | TextAlignment.Top, TRotationBy90.eRotate0);
                y -= size.Height;
            }
        }

        private IEnumerable<string> BreakLines(ISchPainterContext context, string text, FontInfo font, int width, bool wordWrap)
        {
            foreach (var rawLine in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (!wordWrap || width <= 0)
                {
                    yield return rawLine;
                    continue;
                }
                var current = string.Empty;
                foreach (var word in rawLine.Split(' '))
                {
                    var candidate = current.Length == 0 ? word : current + " " + word;
                    if (current.Length > 0 && MeasureString(context, candidate, font).Width > width)
                    {
                        yield return current;
                        current = word;
                    }
                    else
                    {
                        current = candidate;
                    }
                }
                yield return current;
            }
        }

        /// <summary>
        /// The anchor of a text for DrawSingleLineText with bottom-left alignment: the location
        /// moved back by the text size according to the justification.
        /// </summary>
        protected Point GetJustifiedLocation(ISchPainterContext context, IComplexText text)
        {
            var location = text.GetState_Location();
            var font = GetFontInfo(context, text.GetState_FontId());
            var size = MeasureString(context, text.GetState_DisplayString(), font);
            int dx = 0, dy = 0;
            string justification = text.GetState_Justification().ToString();
            if (justification.Contains("Center") || justification.Contains("Centre"))
            {
                dx = -size.Width / 2;
            }
            else if (justification.Contains("Right"))
            {
                dx = -size.Width;
            }
            if (justification.IndexOf("Top", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dy = -size.Height;
            }
            else if (justification.IndexOf("Middle", StringComparison.OrdinalIgnoreCase) >= 0 || justification.EndsWith("Center") || justification.EndsWith("Centre"))
            {
                dy = -size.Height / 2;
            }
            var rotated = Rotate(location.X + dx, location.Y + dy, location.X, location.Y, text.GetState_DrawOrientation().ToDegrees());
            return new Point((int)Math.Round(rotated.X), (int)Math.Round(rotated.Y));
        }

        /// <summary>
        /// A parameter's superscript is drawn above the end of its text in the same colour.
        /// </summary>
        protected void DrawSuperscript(ISchPainterContext context, ISchParameter parameter)
        {
            string superscript = parameter.GetState_SuperscriptString();
            if (string.IsNullOrEmpty(superscript))
            {
                return;
            }
            var font = GetFontInfo(context, parameter.GetState_FontId());
            var location = GetJustifiedLocation(context, parameter);
            var size = MeasureString(context, parameter.GetState_DisplayString(), font);
            var small = new FontInfo(font.Size * 0.6f, font.Rotation, font.Bold, font.Italic, false, false, font.FontName);
            var color = ColorManager.FromDelphiColor(parameter.GetState_DisplayColor());
            DrawSingleLineText(context, location.X + size.Width, location.Y + size.Height / 2, superscript, small,
                GetBrushInfo(context, color), TextAlignment.Bottom, parameter.GetState_DrawOrientation());
        }

        #endregion

        #region Grids and junctions

        protected void DrawLineGrid(ISchPainterContext context, WinRect rect, WinRect clipRect, int gridSize, Color lineColor, Color fillColor, DashStyleInfo dashStyle)
        {
            if (gridSize <= 0)
            {
                return;
            }
            var fullPen = GetPenInfo(context, lineColor, 0, dashStyle);
            var halfPen = GetPenInfo(context, ColorManager.ColorSplit(lineColor, fillColor, 0.5), 0, dashStyle);
            context.DrawGroup.DrawGeometryItem(new LineGridGeometryItem(rect, clipRect, gridSize, fullPen, halfPen, context.DrawGroup.WorldTransform));
        }

        protected void DrawDotGrid(ISchPainterContext context, WinRect rect, WinRect clipRect, int gridSize, Color dotColor, Color fillColor, GridDotSize dotSize)
        {
            if (gridSize <= 0)
            {
                return;
            }
            var pen = GetPenInfo(context, dotColor, 0, DashStyleInfo.Solid);
            var back0 = GetPenInfo(context, ColorManager.ColorSplit(dotColor, fillColor, 0.25), 0, DashStyleInfo.Solid);
            var back1 = GetPenInfo(context, ColorManager.ColorSplit(dotColor, fillColor, 0.5), 0, DashStyleInfo.Solid);
            var back2 = GetPenInfo(context, ColorManager.ColorSplit(dotColor, fillColor, 0.75), 0, DashStyleInfo.Solid);
            context.DrawGroup.DrawGeometryItem(new DotGridGeometryItem(rect, clipRect, gridSize, pen, back0, back1, back2, dotSize, context.DrawGroup.WorldTransform));
        }

        /// <summary>
        /// Junctions where the object's wires and buses meet, from the connection arrays the
        /// painter prepared for the document: a filled dot at each connection with three or more
        /// ends that lies on the object's bounding rectangle.
        /// </summary>
        protected void DrawJunctions(DrawObjectInfo objectInfo, ISchPainterContext context)
        {
            var properties = context?.DrawProperties;
            if (properties == null || objectInfo == null)
            {
                return;
            }
            var rect = objectInfo.OwnBoundingRectangle;
            DrawJunctions(context, properties.WireConnections, rect, properties.WireAutoJunctionsColor, properties.RadiusJunctionWire, properties.WireDisplay);
            DrawJunctions(context, properties.BusConnections, rect, properties.BusAutoJunctionsColor, properties.RadiusJunctionBus, properties.BusDisplay);
        }

        private void DrawJunctions(ISchPainterContext context, IConnectionsArray connections, Basic.TCoordRect rect, Color color, int radius, bool display)
        {
            if (!display || connections == null || radius <= 0)
            {
                return;
            }
            var brush = GetBrushInfo(context, color.IsEmpty ? Color.Navy : color);
            int count = connections.GetState_ConnectionsCount();
            for (int i = 0; i < count; i++)
            {
                var connection = connections.GetState_Connection(i);
                if (connection == null || connection.GetState_ObjectsCount() < 3)
                {
                    continue;
                }
                var location = connection.GetState_Location();
                if (location.X >= Math.Min(rect.Left, rect.Right) && location.X <= Math.Max(rect.Left, rect.Right)
                    && location.Y >= Math.Min(rect.Bottom, rect.Top) && location.Y <= Math.Max(rect.Bottom, rect.Top))
                {
                    FillCircle(context, brush, location.X, location.Y, radius);
                }
            }
        }

        #endregion

        #region Geometry helpers

        protected static WinPoint Rotate(double px, double py, double cx, double cy, int degrees)
        {
            if (degrees % 360 == 0)
            {
                return new WinPoint(px, py);
            }
            double rad = degrees * Math.PI / 180.0;
            double cos = Math.Cos(rad), sin = Math.Sin(rad);
            double dx = px - cx, dy = py - cy;
            return new WinPoint(cx + dx * cos - dy * sin, cy + dx * sin + dy * cos);
        }

        private static WinPoint[] ToWindowsPoints(IEnumerable<Point> points)
        {
            return points == null ? new WinPoint[0] : points.Select(p => new WinPoint(p.X, p.Y)).ToArray();
        }

        #endregion
    }
}

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Objects with child objects (pins, ports, components, parameter sets): the object is drawn,
    /// then its children, each with its own drawer.
    /// </summary>
    public class ParametrizedGroupDrawGraphObject : DrawGraphObjectBase
    {
        public override void Draw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            base.Draw(grafObject, context, allowHandles, allowGuideLines, ignoreEnableDraw);
            if (grafObject?.DrawObj is ISch_BasicContainer container && NeedDrawObjects(grafObject))
            {
                IterateContainer(container,
                    child => Export_ToScreen_Show(context, DrawObjectInfo.GetObjectInfo(context, child as IGraphicalObject), allowHandles, allowGuideLines, ignoreEnableDraw, false),
                    SchematicConstants.SpatialObjectsSet);
            }
        }

        protected virtual bool NeedDrawObjects(DrawObjectInfo grafObject) => true;
    }

    /// <summary>
    /// Single-line text objects: the display string at the location in the object's font,
    /// colour and orientation.
    /// </summary>
    public class LabelDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is ILabel label))
            {
                return;
            }
            var location = label.GetState_Location();
            var color = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(label.GetState_Color()));
            DrawSingleLineText(context, location.X, location.Y, label.GetState_DisplayString(), GetFontInfo(context, label.GetState_FontId()),
                GetBrushInfo(context, color), TextAlignment.Bottom, label.GetState_Orientation());
        }
    }

    /// <summary>
    /// Straight lines from the location to the corner.
    /// </summary>
    public class LineDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is ISchLine line))
            {
                return;
            }
            var color = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(line.GetState_Color()));
            var pen = GetPenInfo(context, color, SchematicConstants.LineWidth[line.GetState_LineWidth()], SchematicConstants.LineStyle[line.GetState_LineStyle()]);
            var a = line.GetState_Location();
            var b = line.GetState_Corner();
            DrawLine(context, pen, a.X, a.Y, b.X, b.Y);
        }
    }

    /// <summary>
    /// A document: its objects, each with its own drawer, in draw order.
    /// </summary>
    public class DocumentDrawGraphObject : DrawGraphObjectBase
    {
        public override void Draw(DrawObjectInfo grafObject, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool ignoreEnableDraw)
        {
            if (grafObject?.DrawObj is ISch_BasicContainer document)
            {
                DrawAllObjects(document, context, allowHandles, allowGuideLines, true);
            }
        }

        protected virtual void DrawAllObjects(ISch_BasicContainer doc, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool showTemplate)
        {
            var drawList = new List<DrawObjectInfo>();
            IterateContainer(doc, child =>
            {
                var info = DrawObjectInfo.GetObjectInfo(context, child as IGraphicalObject);
                if (info?.DrawObj != null && (showTemplate || info.ObjectId != TObjectId.eTemplate))
                {
                    drawList.Add(info);
                }
            }, SchematicConstants.SpatialObjectsSet);
            SortDrawList(drawList);
            foreach (var info in drawList)
            {
                Export_ToScreen_Show(context, info, allowHandles, allowGuideLines, false, false);
            }
        }
    }

    /// <summary>
    /// Groups and layers draw nothing of their own; their members are drawn as children.
    /// </summary>
    public class GroupDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
    }

    /// <summary>
    /// A junction: a filled dot of its size in its colour.
    /// </summary>
    public class JunctionDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is IJunction junction))
            {
                return;
            }
            var location = junction.GetState_Location();
            var color = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(junction.GetState_Color()));
            int radius = Math.Max(SchematicConstants.LineWidth[junction.GetState_Size()], 100000) / 2 + 100000;
            FillCircle(context, GetBrushInfo(context, color), location.X, location.Y, radius);
        }
    }

    /// <summary>
    /// An error marker: a red cross over its location.
    /// </summary>
    public class ErrorMarkerDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var location = graphicalObject.DrawObj.GetState_Location();
            int size = SchematicConstants.ErrorMarkerSize * 100000;
            var pen = GetPenInfo(context, GetErrorColorForObject(graphicalObject, context), 0, DashStyleInfo.Solid);
            DrawLine(context, pen, location.X - size, location.Y - size, location.X + size, location.Y + size);
            DrawLine(context, pen, location.X - size, location.Y + size, location.X + size, location.Y - size);
        }
    }

    /// <summary>
    /// An elliptical arc about its location with its two radii.
    /// </summary>
    public class EllipticalArcDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is IEllipticalArc arc))
            {
                return;
            }
            var location = arc.GetState_Location();
            var color = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(arc.GetState_Color()));
            var pen = GetPenInfo(context, color, SchematicConstants.LineWidth[arc.GetState_LineWidth()], DashStyleInfo.Solid);
            DrawArc(context, pen, location.X, location.Y, arc.GetState_Radius(), arc.GetState_SecondaryRadius(),
                arc.GetState_StartAngle(), arc.GetState_EndAngle());
        }
    }

    /// <summary>
    /// A pie: the arc and the two radii closing it, filled when solid.
    /// </summary>
    public class PieDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is IPie pie))
            {
                return;
            }
            var location = pie.GetState_Location();
            int r = pie.GetState_Radius();
            double sa = pie.GetState_StartAngle(), ea = pie.GetState_EndAngle();
            var color = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(pie.GetState_Color()));
            var areaColor = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(pie.GetState_AreaColor()));
            var points = new List<Point> { new Point(location.X, location.Y) };
            double sweep = ea - sa;
            while (sweep <= 0)
            {
                sweep += 360;
            }
            const int steps = 32;
            for (int i = 0; i <= steps; i++)
            {
                double a = (sa + sweep * i / steps) * Math.PI / 180;
                points.Add(new Point((int)Math.Round(location.X + r * Math.Cos(a)), (int)Math.Round(location.Y + r * Math.Sin(a))));
            }
            if (pie.GetState_IsSolid())
            {
                FillPolygon(context, GetBrushInfo(context, areaColor), points);
            }
            DrawPolygon(context, GetPenInfo(context, color, SchematicConstants.LineWidth[pie.GetState_LineWidth()], DashStyleInfo.Solid), points);
        }
    }

    /// <summary>
    /// An ellipse about its location with its two radii, filled when solid.
    /// </summary>
    public class EllipseDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is IEllipse ellipse))
            {
                return;
            }
            var location = ellipse.GetState_Location();
            double w = 2.0 * ellipse.GetState_Radius(), h = 2.0 * ellipse.GetState_SecondaryRadius();
            var color = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(ellipse.GetState_Color()));
            if (ellipse.GetState_IsSolid())
            {
                var areaColor = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(ellipse.GetState_AreaColor()));
                FillEllipse(context, GetBrushInfo(context, areaColor), location.X, location.Y, w, h);
            }
            DrawEllipse(context, GetPenInfo(context, color, SchematicConstants.LineWidth[ellipse.GetState_LineWidth()], DashStyleInfo.Solid), location.X, location.Y, w, h);
        }
    }
}
