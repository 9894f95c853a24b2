using System;
using System.Collections.Generic;
using CSharpPlugin.PCBLoad.Board.Items;
using RT_PCB;
using SharpDX;

namespace CSharpPlugin.PCBLoad.Board.Utils
{
    public static partial class BoardUtils
    {
        /// <summary>
        /// The board regions of the PCB (region objects on the multi-layer that are board regions),
        /// in board order.
        /// </summary>
        private static List<IPCB_BoardRegion> GetBoardRegions(IPCB_Board board)
        {
            var regions = new List<IPCB_BoardRegion>();
            var iterator = board.BoardIterator_Create();
            try
            {
                var objectSet = new TObjectSet();
                objectSet.Set(TObjectId.eRegionObject);
                iterator.AddFilter_ObjectSet(objectSet);
                var layerSet = new TV6_LayerSet();
                layerSet.Set(TV6_Layer.eV6_MultiLayer);
                iterator.AddFilter_LayerSet(ref layerSet);
                iterator.AddFilter_Method(TIterationMethod.eProcessAll);
                for (var primitive = iterator.FirstPCBObject(); primitive != null; primitive = iterator.NextPCBObject())
                {
                    if (primitive is IPCB_BoardRegion region)
                        regions.Add(region);
                }
            }
            finally
            {
                board.BoardIterator_Destroy(ref iterator);
            }
            return regions;
        }

        /// <summary>
        /// The components of the current variant with their 3D bodies, placed on their side of
        /// their board region; then, when asked, the 3D bodies that belong to no component, each as
        /// a component of its own. Generic (STEP) models are stored once per checksum.
        /// </summary>
        public static List<MBoardComponent> CollectComponents(IPCB_Board board, PartDesignData boardData, BoardPoint boardOffset,
            HashSet<uint> genericBodyIDCashe, bool importFree3DBodies)
        {
            var result = new List<MBoardComponent>();
            var components = (board as IPCB_BoardEx)?.GetState_FullComponents()?.GetComponentsForCurrentVariant();
            for (var i = 0; components != null && i < components.GetCount(); i++)
            {
                var fullComponent = components.GetItem(i);
                var footprint = fullComponent.GetFootprint();
                if (footprint == null)
                    continue;

                var component = new MBoardComponent(result.Count, fullComponent);
                GetComponentPlacement(footprint, board, out var z, out var placementType);
                component.ComponentPlacementType = placementType;
                var region = RegionIndex(boardData, footprint.GetState_XLocation() - boardOffset.X, footprint.GetState_YLocation() - boardOffset.Y);
                component.SetRegion(region);

                var iterator = footprint.GroupIterator_Create();
                try
                {
                    var objectSet = new TObjectSet();
                    objectSet.Set(TObjectId.eComponentBodyObject);
                    iterator.AddFilter_ObjectSet(objectSet);
                    for (var primitive = iterator.FirstPCBObject(); primitive != null; primitive = iterator.NextPCBObject())
                    {
                        if (!(primitive is IPCB_ComponentBody body))
                            continue;
                        var bodies = GetBodyModel(component.InternalUID, body, z, placementType, board, genericBodyIDCashe, boardData, boardOffset, Matrix.Identity, region);
                        component.Generics.AddRange(bodies.Generics);
                        component.Spheres.AddRange(bodies.Spheres);
                        component.Extrudes.AddRange(bodies.Extrudes);
                        component.Cylinders.AddRange(bodies.Cylinders);
                    }
                }
                finally
                {
                    footprint.GroupIterator_Destroy(ref iterator);
                }
                result.Add(component);
            }

            if (!importFree3DBodies)
                return result;

            var boardIterator = board.BoardIterator_Create();
            try
            {
                var objectSet = new TObjectSet();
                objectSet.Set(TObjectId.eComponentBodyObject);
                boardIterator.AddFilter_ObjectSet(objectSet);
                for (var primitive = boardIterator.FirstPCBObject(); primitive != null; primitive = boardIterator.NextPCBObject())
                {
                    if (!(primitive is IPCB_ComponentBody body) || body.GetState_Component() != null)
                        continue;
                    GetComponentPlacement(body, board, out var z, out var placementType);
                    var origin = GetFree3DBodyOriginPoint(body, boardOffset);
                    var region = RegionIndex(boardData, origin.x, origin.y);
                    var component = GetBodyModel(result.Count, body, z, placementType, board, genericBodyIDCashe, boardData, boardOffset, Matrix.Identity, region);
                    component.SetRegion(region);
                    result.Add(component);
                }
            }
            finally
            {
                board.BoardIterator_Destroy(ref boardIterator);
            }
            return result;
        }

        /// <summary>The board region at the point (the nearest one outside all), as an index of BoardRegions.</summary>
        private static int RegionIndex(PartDesignData boardData, int x, int y)
        {
            var region = boardData.RegionsHelper == null ? 0 : boardData.RegionsHelper.GetRegion(x, y);
            return Math.Max(0, Math.Min(region, boardData.BoardRegions.Count - 1));
        }
    }

    public static class GeometryMath
    {
        /// <summary>Squared distance from (x, y) to the line through (x1, y1) and (x2, y2); to the first point when they coincide.</summary>
        public static double GetToLineDistanceSqr(double x1, double y1, double x2, double y2, double x, double y)
        {
            double dx = x2 - x1, dy = y2 - y1, lengthSqr = dx * dx + dy * dy;
            if (lengthSqr == 0)
                return (x - x1) * (x - x1) + (y - y1) * (y - y1);
            var cross = dx * (y - y1) - dy * (x - x1);
            return cross * cross / lengthSqr;
        }

        /// <summary>
        /// Two regions are mated where their outlines share an edge (a rigid-flex boundary): finds
        /// the longest overlap of an outline edge of one with an outline edge of the other and gives
        /// its two end points (the engine folds the regions about this line).
        /// </summary>
        public static bool FindRegionsMate(BoardRegion regionA, BoardRegion regionB, out BoardPoint direction, out BoardPoint normal)
        {
            direction = null;
            normal = null;
            if (regionA.Contours.Count == 0 || regionB.Contours.Count == 0)
                return false;
            List<BoardPoint> a = regionA.Contours[0].Points, b = regionB.Contours[0].Points;
            double best = 0;
            for (var i = 0; i < a.Count; i++)
            {
                BoardPoint a1 = a[i], a2 = a[(i + 1) % a.Count];
                double dx = a2.X - a1.X, dy = a2.Y - a1.Y, length = Math.Sqrt(dx * dx + dy * dy);
                if (length == 0)
                    continue;
                for (var j = 0; j < b.Count; j++)
                {
                    BoardPoint b1 = b[j], b2 = b[(j + 1) % b.Count];
                    // Both ends of b's edge must lie on a's line.
                    if (GetToLineDistanceSqr(a1.X, a1.Y, a2.X, a2.Y, b1.X, b1.Y) > 1 || GetToLineDistanceSqr(a1.X, a1.Y, a2.X, a2.Y, b2.X, b2.Y) > 1)
                        continue;
                    double t1 = ((b1.X - a1.X) * dx + (b1.Y - a1.Y) * dy) / length, t2 = ((b2.X - a1.X) * dx + (b2.Y - a1.Y) * dy) / length;
                    double from = Math.Max(0, Math.Min(t1, t2)), to = Math.Min(length, Math.Max(t1, t2));
                    if (to - from <= best)
                        continue;
                    best = to - from;
                    direction = new BoardPoint((int)Math.Round(a1.X + dx * from / length), (int)Math.Round(a1.Y + dy * from / length), 0);
                    normal = new BoardPoint((int)Math.Round(a1.X + dx * to / length), (int)Math.Round(a1.Y + dy * to / length), 0);
                }
            }
            return best > 0;
        }
    }
}
