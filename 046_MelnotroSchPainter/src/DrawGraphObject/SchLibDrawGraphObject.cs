/*
 * Paints a schematic library document. DrawAllObjects chooses which object types to show, collects
 * the matching graphical objects from the container into a list, sorts it, and draws each entry in
 * order. DrawWorkSpace paints the background behind them. That covers the library's area colour,
 * an optional two-level grid aligned to the grid size, the axes when the border is on, and the
 * virtual-world outline.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Painter.Extensions;
using Rt_Schematic;
using SCHInterfaces;
using Rectangle = System.Drawing.Rectangle;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class SchLibDrawGraphObject : DocumentDrawGraphObject
    {
        private void BuildDrawList(ISchPainterContext context, List<DrawObjectInfo> objects, IGraphicalObject obj)
        {
            // Children that are not IGraphicalObject arrive here as null from the cast and are
            // skipped.
            if (obj == null) return;
            objects.Add(DrawObjectInfo.GetObjectInfo(context, obj));
        }

        protected override void DrawAllObjects(ISch_BasicContainer doc, ISchPainterContext context, bool allowHandles, bool allowGuideLines, bool showTemplate)
        {

            // ToList gives a new list, so the types added below do not touch SpatialObjects.
            var objs = SchematicConstants.SpatialObjects.ToList();
            objs.Add(TObjectId.eSchLib);
            // Comment objects are never included in metafile output; on screen they are included
            // only when comment threads are shown.
            if (!context.Settings.IsMetaFile)
            {
                if (DrawGraphObjectBase.GetShowCommentThreads())
                {
                    objs.Add(TObjectId.eSchComment);
                    objs.Add(TObjectId.eSchCommentThread);
                }
            }

            if (showTemplate)
                objs.Add(TObjectId.eSchTemplate);

            var drawList = new List<DrawObjectInfo>();
            DrawGraphObjectBase.IterateContainer(doc, z =>
            {
                BuildDrawList(context, drawList, z as IGraphicalObject);
            }, new TObjectSet(objs.ToArray()));
            // Sorting before drawing sets the paint order, since later entries are painted over
            // earlier ones.
            SortDrawList(drawList);

            DrawGraphics(context, drawList, allowHandles, allowGuideLines);
        }

        private void DrawGraphics(ISchPainterContext context, List<DrawObjectInfo> objects, bool allowHandles, bool allowGuideLines)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                Export_ToScreen_Show(context, objects[i], allowHandles, allowGuideLines, false, false);
            }
        }

        public override void DrawWorkSpace(ISchDocument doc, ISchPainterContext context)
        {
            var schLib = doc as ISchLib;
            if (schLib == null) return;

            // Writes the library's area colour into the shared settings, so the surface colour
            // stays changed for drawing that follows.
            context.Settings.SurfaceColor = ColorManager.FromDelphiColor(schLib.GetState_AreaColor());

            var fillColor = context.Settings.SurfaceColor;
            var rectangle = schLib.GetState_OwnBoundingRectangle().ToRectangle();

            FillRectangle(context, GetBrushInfo(context, context.Settings.SurfaceColor), rectangle);

            int gridSize = 0;
            var isGridOn = schLib.GetState_VisibleGridOn();
            if (isGridOn)
            {
                gridSize = schLib.GetState_VisibleGridSize() * 10; // schema library units uses fake resolution
            }

            // The grid is skipped for metafile output and when the visible grid is off.
            if (gridSize > 0 && !context.Settings.IsMetaFile)
            {

                // Integer division snaps the origin to a grid multiple: X 1234 with gridSize 100
                // becomes 1200. A negative X such as -1234 becomes -1200, because division
                // truncates toward zero.
                rectangle.X = (rectangle.X / gridSize) * gridSize;
                rectangle.Y = (rectangle.Y / gridSize) * gridSize;

                var rr = rectangle.ToWindowsRect();

                var dotColor = ColorManager.FromDelphiColor(context.Preferences.SmartVisibleGridColor(ColorManager.ToDelphiColor(fillColor)));

                // Both styles draw a fine grid at a tenth of the grid size plus a coarser grid at
                // the full size in a darker colour.
                if (context.Preferences.Get_VisibleGridStyle() == TVisibleGrid.eVGridLines)
				{
                    DrawLineGrid(context, rr, rr, gridSize / 10, dotColor, fillColor, Melnotro.GeometryMaker.DashStyleInfo.Dot);
                    DrawLineGrid(context, rr, rr, gridSize, ColorManager.ApplyDark(dotColor, 20), fillColor, Melnotro.GeometryMaker.DashStyleInfo.Solid);
				}
				else
				{
                    DrawDotGrid(context, rr, rr, gridSize / 10, ColorManager.ApplyDark(dotColor, 40), fillColor, GridDotSize.GridDotSmallNoneOnAxes);
                    DrawDotGrid(context, rr, rr, gridSize, ColorManager.ApplyDark(dotColor, 50), fillColor, GridDotSize.GridDotLargeNoneOnAxes);
				}


            }

            var color = ColorManager.FromDelphiColor(schLib.GetState_Color());
            var pen = GetPenInfo(context, color, 0);


            // With the border on, the X and Y axes are drawn through the origin across the whole
            // virtual world.
            if (schLib.GetState_BorderOn())
            {
                DrawLine(context, pen, context.Settings.VirtualWorld.Left, 0, context.Settings.VirtualWorld.Right, 0);
                DrawLine(context, pen, 0, context.Settings.VirtualWorld.Top, 0, context.Settings.VirtualWorld.Bottom);
            }

            // The virtual-world outline is drawn whether or not the border is on.
            DrawRectangle(context, pen, context.Settings.VirtualWorld.Left, context.Settings.VirtualWorld.Top, context.Settings.VirtualWorld.Right, context.Settings.VirtualWorld.Bottom);

        }
    }
}
