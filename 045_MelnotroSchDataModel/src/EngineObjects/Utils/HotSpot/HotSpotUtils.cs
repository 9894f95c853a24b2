/*
 * Computes how far to move a set of hot spots so they land on document hot spots, on document
 * hot-spot lines or on a snap grid, and uses that to align ports, polygons and other graphical
 * objects. GetOffset_ForBestGrid runs up to three passes in a fixed order: point matching, line
 * matching, then snap grid. The passes share a set of axes already fixed and an offset passed by
 * ref, and each later pass only fills axes that are still open. The electrical passes read the
 * shared whole-document array from HotSpotArrayFactory.Instance. AlignToGrid creates one scratch
 * array, and each helper resets it before filling it.
 */
using rt_basic;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base;
using Melnotro.Sch.Interfaces;
using SCHInterfaces;


namespace Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot {
    public static class HotSpotUtils
    {
        /// <summary>
        /// Calculates the offset that moves the given hot spots onto the best matching grid.
        /// </summary>
        public static TLocation GetOffset_ForBestGrid(IHotSpotArray hotSpotsObject, bool hotSpotGridOn, int hotSpotGridSize, bool snapGridOn, int snapGridSize)
        {
            // A null input or both grids off yields a zero offset.
            TLocation offset = new TLocation { X = 0, Y = 0 };
            if (hotSpotsObject == null || (!hotSpotGridOn && !snapGridOn))
                return offset;
            // Records which axes have been fixed; a count of 2 means X and Y are both set and
            // later passes are skipped.
            HashSet<DefinedDirection> definedDirections = new HashSet<DefinedDirection>();
            if (hotSpotGridOn)
            {
                GetState_OffsetForElectricalGridPoints(hotSpotsObject, definedDirections, hotSpotGridSize, ref offset);
                // The point pass fixes both axes or none, so the line pass runs only when no
                // document hot spot lay within gridSize.
                if (definedDirections.Count != 2)
                    GetState_OffsetForElectricalGridLines(hotSpotsObject, definedDirections, hotSpotGridSize, ref offset);
            }
            if (snapGridOn)
            {
                // The line pass may already have fixed one axis; the snap pass then fills only the
                // other, keeping the line's X or Y.
                if (definedDirections.Count != 2)
                    GetState_OffsetForSnapGrid(hotSpotsObject, definedDirections, snapGridSize, ref offset);
            }
            return offset;
        }

        /// <summary>
        /// Compares every object hot spot with every document hot spot by Manhattan distance, using
        /// 1-based indices, and moves the closest pair together.
        /// </summary>
        private static void GetState_OffsetForElectricalGridPoints(IHotSpotArray hotSpotsObject, HashSet<DefinedDirection> definedDirections, int gridSize, ref TLocation offset)
        {
            int deltaX = -1;
            int deltaY = -1;
            // Starting at gridSize means only pairs at distance gridSize or less can qualify.
            int delta = gridSize;
            var hotspotsObjectCount = hotSpotsObject.GetState_Count();
            for (var i = 1; i <= hotspotsObjectCount; i++)
            {
                TLocation hotSpotObjectPoint = hotSpotsObject.GetState_HotSpot(i);
                var hotSpotCount = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_Count();
                for (var j = 1; j <= hotSpotCount; j++)
                {
                    TLocation hotSpot = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpot(j);
                    var distance = GeometryUtils.GetManhattanDistanceBetweenLocations(hotSpotObjectPoint, hotSpot);
                    // Because of >=, a distance equal to gridSize still counts and ties go to the
                    // pair scanned last. Example: gridSize 10, object point (3,4), document spot
                    // (5,10): distance 2+6=8, giving offset (2,6).
                    if (delta >= distance)
                    {
                        delta = distance;
                        // deltaX stores the document hot-spot index j and deltaY the object
                        // hot-spot index i; they are not axis values.
                        deltaX = j;
                        deltaY = i;
                    }
                }
            }
            // Both indices are set together, and -1 means no pair was within range.
            if (deltaX != -1 && deltaY != -1)
            {
                TLocation hotSpotObjectPoint = hotSpotsObject.GetState_HotSpot(deltaY);
                TLocation hotSpot = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpot(deltaX);
                offset.X = hotSpot.X - hotSpotObjectPoint.X;
                offset.Y = hotSpot.Y - hotSpotObjectPoint.Y;
                definedDirections.Add(DefinedDirection.eDefinedDirectionX);
                definedDirections.Add(DefinedDirection.eDefinedDirectionY);
            }
        }

        /// <summary>
        /// Looks for an axis-parallel document line whose span strictly contains an object hot
        /// spot's coordinate. It keeps the line with the smallest perpendicular distance and fixes
        /// only the one axis crossing that line.
        /// </summary>
        private static void GetState_OffsetForElectricalGridLines(IHotSpotArray hotSpotsObject, HashSet<DefinedDirection> definedDirections, int gridSize, ref TLocation offset)
        {
            //  Step 2
            if (definedDirections.Count == 2)
                return;
            //  Step 2.1
            int deltaX = -1;
            int deltaY = -1;
            // Integer half of the grid, and > below makes it strict: with gridSize 5 the distance
            // must be under 2.
            int delta = (gridSize / 2);
            var hotspotsObjectCount = hotSpotsObject.GetState_Count();
            for (var i = 1; i <= hotspotsObjectCount; i++)
            {
                TLocation hotSpotObjectPoint = hotSpotsObject.GetState_HotSpot(i);
                var hotSpotsLineCount = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_LineCount();
                for (var j = 1; j <= hotSpotsLineCount; j++)
                {
                    THotSpotLine hotSpotLine = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpotLine(j);
                    if (!definedDirections.Contains(DefinedDirection.eDefinedDirectionX) && hotSpotLine.Location1.X == hotSpotLine.Location2.X)
                    {
                        //  Vertical Line
                        if (hotSpotObjectPoint.Y > hotSpotLine.Location1.Y && hotSpotObjectPoint.Y < hotSpotLine.Location2.Y)
                        {
                            int distance = Math.Abs(hotSpotObjectPoint.X - hotSpotLine.Location1.X);
                            if (delta > distance)
                            {
                                deltaY = i;
                                deltaX = j;
                                delta = distance;
                            }
                        }
                    }
                    else if (!definedDirections.Contains(DefinedDirection.eDefinedDirectionY) && hotSpotLine.Location1.Y == hotSpotLine.Location2.Y &&
                        hotSpotObjectPoint.X > hotSpotLine.Location1.X && hotSpotObjectPoint.X < hotSpotLine.Location2.X)
                    {
                        int distance = Math.Abs(hotSpotObjectPoint.Y - hotSpotLine.Location1.Y);
                        if (delta > distance)
                        {
                            deltaY = i;
                            deltaX = j;
                            delta = distance;
                        }
                    }
                }
            }

            if (deltaX != -1 && deltaY != -1)
            {
                TLocation hotSpotObjectPoint = hotSpotsObject.GetState_HotSpot(deltaY);
                THotSpotLine hotSpotLine = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpotLine(deltaX);
                // Example: vertical line at X=20 from Y=0 to Y=50, object point (18,30), gridSize
                // 10: distance 2 is below 5, so the offset is (2,0) and only X is fixed.
                if (hotSpotLine.Location1.X == hotSpotLine.Location2.X)
                {
                    offset.X = hotSpotLine.Location1.X - hotSpotObjectPoint.X;
                    offset.Y = 0;
                    definedDirections.Add(DefinedDirection.eDefinedDirectionX);
                }
                else
                {
                    offset.X = 0;
                    offset.Y = hotSpotLine.Location1.Y - hotSpotObjectPoint.Y;
                    definedDirections.Add(DefinedDirection.eDefinedDirectionY);
                }
            }
        }

        /// <summary>
        /// Snaps each object hot spot with GeometryUtils.SnapToGrid and keeps the one whose snapped
        /// position is nearest its original position, then applies that shift to the axes still
        /// open.
        /// </summary>
        private static void GetState_OffsetForSnapGrid(IHotSpotArray hotSpotsObject, HashSet<DefinedDirection> definedDirections, int gridSize, ref TLocation offset)
        {
            //  Step 5
            if (definedDirections.Count == 2)
                return;
            //  Step 5.1
            double delta = gridSize;
            int pos = -1;
            TLocation hotSpot = new TLocation();
            var hotSpotsObjectCount = hotSpotsObject.GetState_Count();
            for (var i = 1; i <= hotSpotsObjectCount; i++)
            {
                TLocation point1 = hotSpotsObject.GetState_HotSpot(i);
                TLocation point2 = point1;
                GeometryUtils.SnapToGrid(ref point2, gridSize);
                double d = GeomUtils.CalculateDistance(point1,point2);
                if (d < delta)
                {
                    delta = d;
                    pos = i;
                    hotSpot = point2;
                    // A distance of zero means the point is already on the grid, so the search
                    // stops early.
                    if (delta == 0)    // cant find closer station
                        break;
                }
            }

            if (pos == -1)
                return;

            TLocation curSpot = hotSpotsObject.GetState_HotSpot(pos);
            // If the line pass fixed X, only the snapped Y is taken here, and the reverse when Y
            // was fixed.
            if (!definedDirections.Contains(DefinedDirection.eDefinedDirectionX))
            {
                offset.X = hotSpot.X - curSpot.X;
                definedDirections.Add(DefinedDirection.eDefinedDirectionX);
            }
            if (!definedDirections.Contains(DefinedDirection.eDefinedDirectionY))
            {
                offset.Y = hotSpot.Y - curSpot.Y;
                definedDirections.Add(DefinedDirection.eDefinedDirectionY);
            }
        }

        /// <summary>
        /// Moves the given graphical object aligning the element relatively to the guiding grid size.
        /// </summary>
        /// <param name="graphicalObject">graphical object to align</param>
        /// <param name="gridSize">guiding grid size</param>
        public static void AlignToGrid(IGraphicalObject graphicalObject, int gridSize)
        {
            // check grid size
            if (gridSize <= 0)
                return;

            // One scratch array serves whichever helper runs, which resets it before use.
            IHotSpotArray hotSpotArray = HotSpotArrayFactory.Instance.CreateHotSpotArray();

            // Ports and polygons get their own handling and return; every other object type falls
            // through to a whole-object move.
            switch (graphicalObject)
            {
                
                case ISchPort schPort:
                    {
                        AlignPortToGrid(hotSpotArray, schPort, gridSize);
                        return;
                    }
                case IPolygon polygon:
                    {
                        AlignPolygonToGrid(hotSpotArray, polygon, gridSize);
                        return;
                    }
            }

            AlignObjectToGrid(hotSpotArray, graphicalObject, gridSize);
        }

        /// <summary>
        /// Moves the port so its pin lands on the grid, then snaps the far end separately and
        /// changes only the width. Example: width 30, pin offset +2, far-end offset -1 gives width
        /// 29, so the far end ends up 1 below where it started.
        /// </summary>
        private static void AlignPortToGrid(IHotSpotArray hotSpotArray, ISchPort schPort, int gridSize)
        {
            // get port's coordinates
            TLocation port_pin = schPort.GetState_Location();
            TLocation port_out = port_pin;

            // calc distance
            int port_width = schPort.GetState_Width();
            if (schPort.IsVertical())
                port_out.Y += port_width;
            else
                port_out.X += port_width;

            // align pin to grid
            hotSpotArray.Reset();
            hotSpotArray.AddSingleLocation(port_pin);
            // Snap grid only; the electrical grid passes are switched off.
            TLocation pin_align_offset = GetOffset_ForBestGrid(hotSpotArray, false, 0, true, gridSize);
            schPort.MoveByXY(pin_align_offset.X, pin_align_offset.Y);

            // correct distance
            port_width -= schPort.IsVertical() ? pin_align_offset.Y : pin_align_offset.X;


            // align out coordinates to grid
            hotSpotArray.Reset();
            hotSpotArray.AddSingleLocation(port_out);
            TLocation out_align_offset = GetOffset_ForBestGrid(hotSpotArray, false, 0, true, gridSize);

            // recalculate port's width 
            port_width += schPort.IsVertical() ? out_align_offset.Y : out_align_offset.X;
            schPort.SetState_Width(port_width);
        }

        /// <summary>
        /// Snaps each vertex on its own instead of moving the whole polygon, so its shape can
        /// change.
        /// </summary>
        private static void AlignPolygonToGrid(IHotSpotArray hotSpotArray, IPolygon polygon, int gridSize)
        {
            int numVertices = polygon.GetState_VerticesCount();

            for (int i = 1; i <= numVertices; ++i)
            {
                TLocation line = polygon.GetState_Vertex(i);

                // align vertex to grid
                hotSpotArray.Reset();
                hotSpotArray.AddSingleLocation(line);
                TLocation offset = GetOffset_ForBestGrid(hotSpotArray, false, 0, true, gridSize);
                line.X += offset.X;
                line.Y += offset.Y;

                polygon.SetState_Vertex(i, line);
            }
        }

        /// <summary>
        /// Moves the whole object by the single offset found for its best hot spot.
        /// </summary>
        private static void AlignObjectToGrid(IHotSpotArray hotSpotArray, IGraphicalObject graphicalObject, int gridSize)
        {
            // align object to grid
            hotSpotArray.Reset();
            hotSpotArray.AddObjectHotSpots(graphicalObject);
            // Note: some objects (like polygon) doesn't have hot spots
            if (hotSpotArray.GetState_Count() == 0)
                AddNonElectricalObjectToHotSpotsArray(graphicalObject, hotSpotArray);

            TLocation offset = GetOffset_ForBestGrid(hotSpotArray, false, 0, true, gridSize);
            if (offset.X != 0 || offset.Y != 0)
                graphicalObject.MoveByXY(offset.X, offset.Y);
        }

        /// <summary>
        /// Polygons with more than one vertex add their first vertex only when they are wires,
        /// buses or signal harnesses, and add nothing otherwise. Every other object, including
        /// polygons with at most one vertex, adds its location.
        /// </summary>
        public static void AddNonElectricalObjectToHotSpotsArray(IGraphicalObject graphicalObject, IHotSpotArray hotSpotArray)
        {
            if (graphicalObject is IPolygon polygon && polygon.GetState_VerticesCount() > 1)    // not-edge polygons by-default have 2 vertices
            {
                TObjectId objectId = polygon.GetState_ObjectId();
                if (objectId == TObjectId.eWire || objectId == TObjectId.eBus || objectId == TObjectId.eSignalHarness)
                    hotSpotArray.AddSingleLocation(polygon.GetState_Vertex(1));
            }
            else
                hotSpotArray.AddSingleLocation(graphicalObject.GetState_Location());
        }

        /// <summary>
        /// Marks which axes of the offset a pass has already fixed.
        /// </summary>
        private enum DefinedDirection
        {
            eDefinedDirectionX = 0,
            eDefinedDirectionY = 1,
        }
    }
}
