/*
 * Computes the bounding rectangle of an IEEE symbol placed at a location with a given rotation,
 * mirroring and scale. Subclasses describe each symbol's shape from their LoadGraphicsFor_ methods
 * by calling AddArc, AddPolygon, AddPolyline and the AddLocationTo methods. This class then
 * rotates and optionally mirrors every arc and point about the location, scales them about it, and
 * takes the minimum and maximum over arc extents and polygon and polyline vertices. The shape
 * lists are instance state that nothing here clears, so each call adds to whatever earlier calls
 * on the same instance loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.SymbolData
{
    public abstract class BaseSymbolData
    {
        /// <summary>
        /// Holds the arcs added by the loaders. The rotate, mirror and scale steps rewrite these
        /// records in place.
        /// </summary>
        private readonly List<ArcRecord> arcs;
        /// <summary>
        /// Each LocationArray is one polygon, and new points go into the most recently added one.
        /// Polylines work the same way.
        /// </summary>
        private readonly List<LocationArray> polygons;
        private readonly List<LocationArray> polylines;

        public BaseSymbolData()
        {
            arcs = new List<ArcRecord>(10);
            polygons = new List<LocationArray>(10);
            polylines = new List<LocationArray>(10);
        }

        /// <summary>
        /// The order of steps matters: shapes are loaded at the location, rotated and mirrored
        /// about it, then scaled about it. scaleFactor is in tenths, so 10 keeps the size and 15
        /// gives 1.5 times. The Schmitt loader may change isMirrored through the ref, and the
        /// changed value is what the rotate step uses.
        /// </summary>
        public TCoordRect GetSymbolBoundingRectangle(TLocation location, TRotationBy90 orientation, bool isMirrored,
                                                     TIeeeSymbol symbol, int scaleFactor)
        {
            if (symbol == TIeeeSymbol.eIeeeSymbol_None)
            {
                // With no symbol, the result is a fixed 10 by 10 box whose bottom-left corner is
                // the location, whatever the rotation or scale.
                return new TCoordRect {Left = location.X, Bottom = location.Y, Right = location.X + 10, Top = location.Y + 10};
            }

            LoadAllGraphicsForSymbol(symbol, location, orientation, ref isMirrored);
            RotateAllGraphics(location, orientation, isMirrored);
            // Multiplying by 1.0 first keeps the division in floating point; with integer division
            // a factor of 15 would become 1 rather than 1.5.
            ScaleAllGraphics(location, (scaleFactor * 1.0)/10);

            return GetBoundingRectangleForGraphics();
        }

        private TCoordRect GetBoundingRectangleForGraphics()
        {
            // Starts from RtSchematicExt.DefaultMaxMinRect, which each shape then widens with Min
            // and Max. If no shapes are loaded, that rectangle is returned unchanged.
            var rect = RtSchematicExt.DefaultMaxMinRect;
            foreach (var arc in arcs)
            {
                // Equal start and end angles are treated as a full circle, so the whole 0 to 360
                // range is measured. This writes back into the stored arc record.
                if (arc.StartAngle == arc.EndAngle)
                {
                    arc.StartAngle = 0;
                    arc.EndAngle = 360;
                }
                double minX, minY, maxX, maxY;
                GeometryUtils.MaxMinSingleArc(arc.X, arc.Y, arc.R, arc.StartAngle, arc.EndAngle, out minX, out minY, out maxX, out maxY);

                // Arc extents are doubles, so they are rounded with RoundStd and cast to int
                // before being merged into the integer rectangle.
                rect.Left = Math.Min(rect.Left, (int) minX.RoundStd());
                rect.Right = Math.Max(rect.Right, (int) maxX.RoundStd());
                rect.Bottom = Math.Min(rect.Bottom, (int) minY.RoundStd());
                rect.Top = Math.Max(rect.Top, (int) maxY.RoundStd());
            }
            // Polygon and polyline points are handled alike: only their vertices bound the
            // rectangle.
            foreach (var loc in polylines.SelectMany(polyline => polyline.Cast<TLocation>())
                .Concat(polygons.SelectMany(polygon => polygon.Cast<TLocation>())))
            {
                rect.Left = Math.Min(rect.Left, loc.X);
                rect.Right = Math.Max(rect.Right, loc.X);
                rect.Bottom = Math.Min(rect.Bottom, loc.Y);
                rect.Top = Math.Max(rect.Top, loc.Y);
            }

            return rect;
        }

        /// <summary>
        /// Brings an angle into range by whole turns: 450 becomes 90 and -30 becomes 330. Exactly 0
        /// and exactly 360 are left as they are.
        /// </summary>
        private void NormalizeAngle(ref double angle)
        {
            while (angle > 360) angle -= 360;
            while (angle < 0) angle += 360;
        }

        /// <summary>
        /// Adds the orientation's quarter turns to a degree value and normalizes it, so an arc
        /// starting at 300 rotated by 90 starts at 30. Any orientation other than the three listed
        /// adds nothing.
        /// </summary>
        private double TRotationBy90ToDegree(TRotationBy90 angle, double angleDegree)
        {
            switch (angle)
            {
                case TRotationBy90.eRotate90:
                    angleDegree += 90;
                    break;
                case TRotationBy90.eRotate180:
                    angleDegree += 180;
                    break;
                case TRotationBy90.eRotate270:
                    angleDegree += 270;
                    break;
            }
            NormalizeAngle(ref angleDegree);

            return angleDegree;
        }

        private void RotateAllGraphics(TLocation location, TRotationBy90 orientation, bool isMirrored)
        {
            // Each arc's center is rotated about the location and both angles are turned by the
            // same quarter turns. When mirrored, the angles are then mirrored and the rotated
            // center is mirrored about the location.
            foreach (var arc in arcs)
            {
                var coords = new TLocation {X = arc.X, Y = arc.Y};
                coords = GeometryUtils.RotateLocation(location, orientation, coords);
                arc.X = coords.X;
                arc.Y = coords.Y;
                arc.StartAngle = TRotationBy90ToDegree(orientation, arc.StartAngle);
                arc.EndAngle = TRotationBy90ToDegree(orientation, arc.EndAngle);

                if (isMirrored)
                {
                    var start = arc.StartAngle;
                    var end = arc.EndAngle;
                    GeometryUtils.MirrorAngle(ref start, ref end);
                    arc.StartAngle = start;
                    arc.EndAngle = end;
                    // Mirrors the already rotated center, so for arcs and points alike mirroring
                    // is applied after rotation.
                    coords = GeometryUtils.MirrorCoords(location, coords);
                    arc.X = coords.X;
                    arc.Y = coords.Y;
                }
            }
            foreach (var array in polylines.Concat(polygons))
            {
                var count = array.GetLocationCount();
                // LocationArray indexes are 1-based and run from 1 to GetLocationCount inclusive.
                for (int i = 1; i <= count; i++)
                {
                    var point = array.GetLocation(i);
                    point = GeometryUtils.RotateLocation(location, orientation, point);
                    if (isMirrored)
                        point = GeometryUtils.MirrorCoords(location, point);
                    array.SetLocation(i, point);
                }
            }
        }

        private void ScaleAllGraphics(TLocation location, double scaleFactor)
        {
            foreach (var arc in arcs)
            {
                // Scales the center's offset from the location, so the location itself stays
                // fixed. With factor 1.5, a center 20 units right of the location moves to 30
                // units right, and the radius scales by the same factor.
                arc.X = location.X + (int)(scaleFactor * (arc.X - location.X)).RoundStd();
                arc.Y = location.Y + (int)(scaleFactor * (arc.Y - location.Y)).RoundStd();
                arc.R = (int) (arc.R*scaleFactor).RoundStd();
            }
            foreach (var array in polylines.Concat(polygons))
            {
                var count = array.GetLocationCount();
                for (int i = 1; i <= count; i++)
                {
                    var point = array.GetLocation(i);
                    point = GeometryUtils.ScaleLocation(location, point, scaleFactor);
                    array.SetLocation(i, point);
                }
            }
        }

        /// <summary>
        /// Dispatches to the subclass loader for the symbol; a symbol not listed here loads nothing
        /// and leaves the lists unchanged. Schmitt and DigitalSignalIn also receive the
        /// orientation, and only Schmitt can change isMirrored.
        /// </summary>
        private void LoadAllGraphicsForSymbol(TIeeeSymbol symbol, TLocation location, TRotationBy90 orientation, ref bool isMirrored)
        {
            switch (symbol)
            {
                case TIeeeSymbol.eIeeeSymbol_Dot:
                    LoadGraphicsFor_Dot(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_RightLeftSignalFlow:
                    LoadGraphicsFor_RightLeftSignalFlow(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Clock:
                    LoadGraphicsFor_Clock(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_ActiveLowInput:
                    LoadGraphicsFor_ActiveLowInput(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_AnalogSignalIn:
                    LoadGraphicsFor_AnalogSignalIn(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_NotLogicConnection:
                    LoadGraphicsFor_NotLogicConnection(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_ShiftRight:
                    LoadGraphicsFor_ShiftRight(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_PostponedOutput:
                    LoadGraphicsFor_PostponedOutput(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_OpenCollector:
                    LoadGraphicsFor_OpenCollector(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Hiz:
                    LoadGraphicsFor_Hiz(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_HighCurrent:
                    LoadGraphicsFor_HighCurrent(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Pulse:
                    LoadGraphicsFor_Pulse(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Schmitt:
                    LoadGraphicsFor_Schmitt(location, orientation, ref isMirrored);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Delay:
                    LoadGraphicsFor_Delay(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_GroupLine:
                    LoadGraphicsFor_GroupLine(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_GroupBinary:
                    LoadGraphicsFor_GroupBinary(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_ActiveLowOutput:
                    LoadGraphicsFor_ActiveLowOutput(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_PiSymbol:
                    LoadGraphicsFor_PiSymbol(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_GreaterEqual:
                    LoadGraphicsFor_GreaterEqual(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_LessEqual:
                    LoadGraphicsFor_LessEqual(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Sigma:
                    LoadGraphicsFor_Sigma(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_OpenCollectorPullUp:
                    LoadGraphicsFor_OpenCollectorPullUp(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_OpenEmitter:
                    LoadGraphicsFor_OpenEmitter(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_OpenEmitterPullUp:
                    LoadGraphicsFor_OpenEmitterPullUp(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_DigitalSignalIn:
                    LoadGraphicsFor_DigitalSignalIn(location, orientation);
                    break;
                case TIeeeSymbol.eIeeeSymbol_AndGate:
                    LoadGraphicsFor_AndGate(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_Invertor:
                    LoadGraphicsFor_Invertor(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_OrGate:
                    LoadGraphicsFor_OrGate(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_XorGate:
                    LoadGraphicsFor_XorGate(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_ShiftLeft:
                    LoadGraphicsFor_ShiftLeft(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_InputOutput:
                    LoadGraphicsFor_InputOutput(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_OpenCircuitOutput:
                    LoadGraphicsFor_OpenCircuitOutput(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_LeftRightSignalFlow:
                    LoadGraphicsFor_LeftRightSignalFlow(location);
                    break;
                case TIeeeSymbol.eIeeeSymbol_BidirectionalSignalFlow:
                    LoadGraphicsFor_BidirectionalSignalFlow(location);
                    break;
            }
        }

        /// <summary>
        /// Each loader adds one symbol's shapes, placed relative to the unrotated, unscaled
        /// location.
        /// </summary>
        protected abstract void LoadGraphicsFor_ActiveLowInput(TLocation location);
        protected abstract void LoadGraphicsFor_Dot(TLocation location);
        protected abstract void LoadGraphicsFor_RightLeftSignalFlow(TLocation location);
        protected abstract void LoadGraphicsFor_Clock(TLocation location);
        protected abstract void LoadGraphicsFor_AnalogSignalIn(TLocation location);
        protected abstract void LoadGraphicsFor_NotLogicConnection(TLocation location);
        protected abstract void LoadGraphicsFor_PostponedOutput(TLocation location);
        protected abstract void LoadGraphicsFor_OpenCollector(TLocation location);
        protected abstract void LoadGraphicsFor_Hiz(TLocation location);
        protected abstract void LoadGraphicsFor_HighCurrent(TLocation location);
        protected abstract void LoadGraphicsFor_Pulse(TLocation location);
        protected abstract void LoadGraphicsFor_Delay(TLocation location);
        protected abstract void LoadGraphicsFor_ActiveLowOutput(TLocation location);
        protected abstract void LoadGraphicsFor_PiSymbol(TLocation location);
        protected abstract void LoadGraphicsFor_GreaterEqual(TLocation location);
        protected abstract void LoadGraphicsFor_OpenCollectorPullUp(TLocation location);
        protected abstract void LoadGraphicsFor_OpenEmitter(TLocation location);
        protected abstract void LoadGraphicsFor_OpenEmitterPullUp(TLocation location);
        protected abstract void LoadGraphicsFor_InputOutput(TLocation location);
        protected abstract void LoadGraphicsFor_OpenCircuitOutput(TLocation location);
        protected abstract void LoadGraphicsFor_LeftRightSignalFlow(TLocation location);
        protected abstract void LoadGraphicsFor_BidirectionalSignalFlow(TLocation location);
        protected abstract void LoadGraphicsFor_LessEqual(TLocation location);
        protected abstract void LoadGraphicsFor_Sigma(TLocation location);

        protected abstract void LoadGraphicsFor_Schmitt(TLocation location, TRotationBy90 orientation, ref bool isMirrored);
        protected abstract void LoadGraphicsFor_DigitalSignalIn(TLocation location, TRotationBy90 orientation);
        protected abstract void LoadGraphicsFor_ShiftRight(TLocation location);
        protected abstract void LoadGraphicsFor_ShiftLeft(TLocation location);
        protected abstract void LoadGraphicsFor_GroupLine(TLocation location);
        protected abstract void LoadGraphicsFor_GroupBinary(TLocation location);

        protected abstract void LoadGraphicsFor_AndGate(TLocation location);
        protected abstract void LoadGraphicsFor_OrGate(TLocation location);
        protected abstract void LoadGraphicsFor_XorGate(TLocation location);
        protected abstract void LoadGraphicsFor_Invertor(TLocation location);

        /// <summary>
        /// Angles arrive as whole degrees and are stored as doubles so that rotation and mirroring
        /// can rewrite them.
        /// </summary>
        protected void AddArc(int xx, int yy, int rr, int ssa, int sea)
        {
            arcs.Add(new ArcRecord(xx, yy, rr, ssa, sea));
        }

        /// <summary>
        /// Appends to the last polygon. AddPolygon must be called first, or Last throws on the
        /// empty list.
        /// </summary>
        protected void AddLocationToPolygon(int x, int y)
        {
            polygons.Last().AddLocation(x, y);
        }

        /// <summary>
        /// Appends to the last polyline. AddPolyline must be called first, or Last throws on the
        /// empty list.
        /// </summary>
        protected void AddLocationToPolyline(int x, int y)
        {
            polylines.Last().AddLocation(x, y);
        }

        protected void AddPolygon()
        {
            polygons.Add(new LocationArray());
        }

        protected void AddPolyline()
        {
            polylines.Add(new LocationArray());
        }

        /// <summary>
        /// Mutable arc record holding the center, the radius and the start and end angles in
        /// degrees. The transform steps rewrite it in place.
        /// </summary>
        private class ArcRecord
        {
            public int X { get; set; }
            public int Y { get; set; }
            public int R { get; set; }
            public double StartAngle { get; set; }
            public double EndAngle { get; set; }

            public ArcRecord(int x, int y, int r, double startAngle, double endAngle)
            {
                X = x;
                Y = y;
                R = r;
                StartAngle = startAngle;
                EndAngle = endAngle;
            }
        }
    }
}
