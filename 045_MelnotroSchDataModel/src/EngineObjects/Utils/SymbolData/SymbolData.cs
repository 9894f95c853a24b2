using Rt_Schematic;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.SymbolData
{
    public class SymbolData : BaseSymbolData
    {
        protected override void LoadGraphicsFor_ActiveLowInput(TLocation location)
        {
            // Each AddPolyline starts a new stroke, and the AddLocationToPolyline calls after it
            // append to that stroke. Points are only joined to the last stroke started, so the
            // call must come first.
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X, location.Y + 6);
            AddLocationToPolyline(location.X + 12, location.Y);
            // Repeating the start point closes the outline. Polylines do not close themselves,
            // unlike the polygons used for the arrows.
            AddLocationToPolyline(location.X, location.Y);
        }

        protected override void LoadGraphicsFor_Dot(TLocation location)
        {
            // A 0-to-360 sweep gives a full circle of radius 3 around the location.
            AddArc(location.X, location.Y, 3, 0, 360);
        }

        protected override void LoadGraphicsFor_RightLeftSignalFlow(TLocation location)
        {
            // Polygons are given as three vertices with no repeated start point, unlike the closed
            // polylines.
            AddPolygon();
            AddLocationToPolygon(location.X + 12, location.Y + 8);
            AddLocationToPolygon(location.X, location.Y + 4);
            AddLocationToPolygon(location.X + 12, location.Y);
        }

        protected override void LoadGraphicsFor_Clock(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 8);
            AddLocationToPolyline(location.X + 12, location.Y + 4);
            AddLocationToPolyline(location.X, location.Y);
        }

        protected override void LoadGraphicsFor_AnalogSignalIn(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X, location.Y + 3);

            AddPolyline();
            AddLocationToPolyline(location.X + 6, location.Y);
            AddLocationToPolyline(location.X + 6, location.Y + 3);

            // A half circle of radius 3 centred at X+3, Y+3. Its ends fall on X and X+6, the
            // bottoms of the two legs drawn above, so it joins them into a U.
            AddArc(location.X + 3, location.Y + 3, 3, 0, 180);
        }

        protected override void LoadGraphicsFor_NotLogicConnection(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 8);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 8);
            AddLocationToPolyline(location.X + 8, location.Y);
        }

        protected override void LoadGraphicsFor_PostponedOutput(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 8, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 8);
            AddLocationToPolyline(location.X, location.Y + 8);
        }

        protected override void LoadGraphicsFor_OpenCollector(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 4, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y + 8);
            AddLocationToPolyline(location.X, location.Y + 4);
            // The diamond is 8 wide and 8 tall, with vertices on the midpoints of the 8×8 cell. It
            // is closed by returning to the top vertex.
            AddLocationToPolyline(location.X + 4, location.Y);

            AddPolyline();
            // The bar lies on the top edge. The emitter variants below draw it along Y+8 instead,
            // and the pull-up variants add a line through the middle at Y+4.
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y);
        }

        protected override void LoadGraphicsFor_Hiz(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 4, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 8);
            AddLocationToPolyline(location.X , location.Y + 8);
            AddLocationToPolyline(location.X + 4, location.Y);
        }

        protected override void LoadGraphicsFor_HighCurrent(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
            AddLocationToPolyline(location.X , location.Y + 8);
            AddLocationToPolyline(location.X, location.Y);
        }

        protected override void LoadGraphicsFor_Pulse(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            // One square pulse: 8 low, 8 high, 8 low, 24 wide in total.
            AddLocationToPolyline(location.X + 8, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 8);
            AddLocationToPolyline(location.X + 16, location.Y + 8);
            AddLocationToPolyline(location.X + 16, location.Y);
            AddLocationToPolyline(location.X + 24, location.Y);
        }

        protected override void LoadGraphicsFor_Delay(TLocation location)
        {
            AddPolyline();
            // End ticks are 4 tall (Y±2) at both ends of a 20-long line.
            AddLocationToPolyline(location.X, location.Y + 2);
            AddLocationToPolyline(location.X, location.Y - 2);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 20, location.Y);
            
            AddPolyline();
            AddLocationToPolyline(location.X + 20, location.Y + 2);
            AddLocationToPolyline(location.X + 20, location.Y - 2);
        }

        protected override void LoadGraphicsFor_ActiveLowOutput(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 6);
            AddLocationToPolyline(location.X + 12, location.Y);
        }

        protected override void LoadGraphicsFor_PiSymbol(TLocation location)
        {
            AddPolyline();
            // Several points use negative offsets, so this shape reaches left of and above the
            // location.
            AddLocationToPolyline(location.X + -4, location.Y + 4);
            AddLocationToPolyline(location.X + 5, location.Y + 4);

            AddPolyline();
            AddLocationToPolyline(location.X + -2, location.Y + 4);
            AddLocationToPolyline(location.X + -3, location.Y + -5);

            // The arc is short, from 173° to 244° on radius 9. Its centre sits at X+12, so the
            // curve lands near the left side of the bars.
            AddArc(location.X + 12, location.Y + 2, 9, 173, 244);
        }

        protected override void LoadGraphicsFor_GreaterEqual(TLocation location)
        {
            AddPolyline();
            // Chevron from Y+6 to Y-6. The separate underline lies below it, from Y-8 to Y-2.
            // LessEqual mirrors this with the chevron point on the left.
            AddLocationToPolyline(location.X, location.Y + 6);
            AddLocationToPolyline(location.X + 12, location.Y);
            AddLocationToPolyline(location.X, location.Y + -6);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + -8);
            AddLocationToPolyline(location.X + 12, location.Y + -2);
        }

        protected override void LoadGraphicsFor_OpenCollectorPullUp(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 4, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y + 8);
            AddLocationToPolyline(location.X, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 4);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
        }

        protected override void LoadGraphicsFor_OpenEmitter(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 4, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y + 8);
            AddLocationToPolyline(location.X, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 8);
            AddLocationToPolyline(location.X + 8, location.Y + 8);
        }

        protected override void LoadGraphicsFor_OpenEmitterPullUp(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 4, location.Y);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y + 8);
            AddLocationToPolyline(location.X, location.Y + 4);
            AddLocationToPolyline(location.X + 4, location.Y);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 8);
            AddLocationToPolyline(location.X + 8, location.Y + 8);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 4);
            AddLocationToPolyline(location.X + 8, location.Y + 4);
        }

        protected override void LoadGraphicsFor_InputOutput(TLocation location)
        {
            AddPolygon();
            // Two heads 12 long and 8 tall, with a 2-unit gap between X+12 and X+14. The total
            // width is 26.
            AddLocationToPolygon(location.X + 12, location.Y);
            AddLocationToPolygon(location.X, location.Y + 4);
            AddLocationToPolygon(location.X + 12, location.Y + 8);

            AddPolygon();
            AddLocationToPolygon(location.X + 14, location.Y);
            AddLocationToPolygon(location.X + 26, location.Y + 4);
            AddLocationToPolygon(location.X + 14, location.Y + 8);
        }

        protected override void LoadGraphicsFor_OpenCircuitOutput(TLocation location)
        {
            AddPolyline();
            // A diamond of half-width 2 centred on the location itself, not offset into the
            // positive quadrant like the 8×8 markers.
            AddLocationToPolyline(location.X + 2, location.Y);
            AddLocationToPolyline(location.X, location.Y + 2);
            AddLocationToPolyline(location.X + -2, location.Y);
            AddLocationToPolyline(location.X, location.Y + -2);
            AddLocationToPolyline(location.X + 2, location.Y);
        }

        protected override void LoadGraphicsFor_LeftRightSignalFlow(TLocation location)
        {
            AddPolygon();
            // The arrow tip sits on the location and the body extends 6 to the left, between Y-2
            // and Y+2.
            AddLocationToPolygon(location.X, location.Y);
            AddLocationToPolygon(location.X + -6, location.Y + 2);
            AddLocationToPolygon(location.X + -6, location.Y + -2);
        }

        protected override void LoadGraphicsFor_BidirectionalSignalFlow(TLocation location)
        {
            AddPolygon();
            // There are two 6-long heads, one pointing left with its tip at X and one pointing
            // right with its tip at X+13. The 1-unit gap (X+6 to X+7) keeps them separate.
            AddLocationToPolygon(location.X + 6, location.Y + 2);
            AddLocationToPolygon(location.X, location.Y);
            AddLocationToPolygon(location.X + 6, location.Y + -2);

            AddPolygon();
            AddLocationToPolygon(location.X + 7, location.Y + 2);
            AddLocationToPolygon(location.X + 7, location.Y + -2);
            AddLocationToPolygon(location.X + 13, location.Y);
        }

        protected override void LoadGraphicsFor_LessEqual(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 12, location.Y + 6);
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 12, location.Y + -6);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + -2);
            AddLocationToPolyline(location.X + 12, location.Y + -8);
        }

        protected override void LoadGraphicsFor_Sigma(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 2, location.Y + 2);
            AddLocationToPolyline(location.X + 1, location.Y + 3);
            AddLocationToPolyline(location.X + -3, location.Y + 3);
            AddLocationToPolyline(location.X + -2, location.Y);
            AddLocationToPolyline(location.X + -4, location.Y + -4);
            AddLocationToPolyline(location.X + 1, location.Y + -4);
            AddLocationToPolyline(location.X + 2, location.Y + -3);
        }

        protected override void LoadGraphicsFor_Schmitt(TLocation location, TRotationBy90 orientation, ref bool isMirrored)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 4, location.Y + 1);
            AddLocationToPolyline(location.X + 4, location.Y + 7);
            AddLocationToPolyline(location.X + 16, location.Y + 8);
            AddLocationToPolyline(location.X + 12, location.Y + 7);
            AddLocationToPolyline(location.X + 12, location.Y + 1);
            AddLocationToPolyline(location.X, location.Y);
        }

        protected override void LoadGraphicsFor_DigitalSignalIn(TLocation location, TRotationBy90 orientation)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + -2, location.Y);
            AddLocationToPolyline(location.X + 3, location.Y);

            AddPolyline();
            AddLocationToPolyline(location.X, location.Y + 2);
            AddLocationToPolyline(location.X + 5, location.Y + 2);

            AddPolyline();
            AddLocationToPolyline(location.X + -1, location.Y + -1);
            AddLocationToPolyline(location.X + 2, location.Y + 3);

            AddPolyline();
            AddLocationToPolyline(location.X + 1, location.Y + -1);
            AddLocationToPolyline(location.X + 4, location.Y + 3);
        }

        protected override void LoadGraphicsFor_ShiftRight(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 6, location.Y + 3);
            AddLocationToPolyline(location.X + 6, location.Y);
            AddLocationToPolyline(location.X + 12, location.Y);
            // The path runs back along the shaft to X+6 so the whole arrow can be drawn as one
            // stroke. Its final point returns to the start.
            AddLocationToPolyline(location.X + 6, location.Y);
            AddLocationToPolyline(location.X + 6, location.Y + -3);
            AddLocationToPolyline(location.X, location.Y);
        }

        protected override void LoadGraphicsFor_ShiftLeft(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X, location.Y);
            AddLocationToPolyline(location.X + 6, location.Y);
            AddLocationToPolyline(location.X + 6, location.Y + 3);
            AddLocationToPolyline(location.X + 12, location.Y);
            AddLocationToPolyline(location.X + 6, location.Y + -3);
            AddLocationToPolyline(location.X + 6, location.Y);
        }

        protected override void LoadGraphicsFor_GroupLine(TLocation location)
        {
            AddPolyline();
            // The bracket spans 22 in height (Y±11) and has 3-unit return ticks.
            AddLocationToPolyline(location.X, location.Y + 11);
            AddLocationToPolyline(location.X + 3, location.Y + 11);
            AddLocationToPolyline(location.X + 3, location.Y + -11);
            AddLocationToPolyline(location.X, location.Y + -11);
        }

        protected override void LoadGraphicsFor_GroupBinary(TLocation location)
        {
            AddPolyline();
            AddLocationToPolyline(location.X + 1, location.Y);
            AddLocationToPolyline(location.X + 2, location.Y + 1);
            AddLocationToPolyline(location.X + 2, location.Y + 2);
            AddLocationToPolyline(location.X + 3, location.Y + 3);
            AddLocationToPolyline(location.X + 2, location.Y + 4);
            AddLocationToPolyline(location.X + 2, location.Y + 5);
            AddLocationToPolyline(location.X + 1, location.Y + 6);
        }

        protected override void LoadGraphicsFor_AndGate(TLocation location)
        {
            // Arc and box share the same ±20 extent. An arc of radius 20 centred at X+40 runs from
            // Y-20 to Y+20, which is where the top and bottom edges end at X+40. Change the radius
            // and the box height together, or the outline opens.
            AddArc(location.X + 40, location.Y + 0, 20, 270, 90);
            AddPolyline();
            AddLocationToPolyline(location.X + 40, location.Y + 20);
            AddLocationToPolyline(location.X + 0, location.Y + 20);
            AddLocationToPolyline(location.X + 0, location.Y + -20);
            AddLocationToPolyline(location.X + 40, location.Y + -20);
        }

        protected override void LoadGraphicsFor_OrGate(TLocation location)
        {
            // This is the concave back of the gate. Radius 28 from centre X-20 at 315° and 45°
            // lands at about, Y±19.8. That meets the straight edges starting at X+0, Y±20.
            AddArc(location.X + -20, location.Y + 0, 28, 315, 45);

            AddPolyline();
            AddLocationToPolyline(location.X + 0, location.Y + 20);
            AddLocationToPolyline(location.X + 30, location.Y + 20);

            AddPolyline();
            AddLocationToPolyline(location.X + 0, location.Y + -20);
            AddLocationToPolyline(location.X + 30, location.Y + -20);

            AddPolyline();
            // The input stubs stop at X+6 because the back arc crosses Y±10 at about X+6.15 (-20 +
            // √(28² - 10²)). Lengthening them pushes them through the curve into the body.
            AddLocationToPolyline(location.X + 0, location.Y + 10);
            AddLocationToPolyline(location.X + 6, location.Y + 10);

            AddPolyline();
            AddLocationToPolyline(location.X + 0, location.Y + -10);
            AddLocationToPolyline(location.X + 6, location.Y + -10);

            // The two nose arcs have radius 40 and are centred on the far corners (X+30, Y∓20). At
            // 30° and 330° both reach X+30+40·cos30 ≈ X+64.6 on the Y axis, so they meet in a
            // point. Their other ends fall back on the straight edges at X+30.
            AddArc(location.X + 30, location.Y + -20, 40, 30, 90);
            AddArc(location.X + 30, location.Y + 20, 40, 270, 330);
        }

        protected override void LoadGraphicsFor_XorGate(TLocation location)
        {
            // This is the inner back curve. It is the OR back arc shifted 5 right, and the body
            // below is shifted by the same 5, so it meets the straight edges at about X+4.8,
            // Y±19.8.
            AddArc(location.X + -15, location.Y + 0, 28, 315, 45);
            // This is the extra XOR curve and is identical to the OR back arc. The input stubs
            // still end at X+6, so they reach this outer curve (≈X+6.15 at Y±10) and stop short of
            // the inner one.
            AddArc(location.X + -20, location.Y + 0, 28, 315, 45);

            AddPolyline();
            AddLocationToPolyline(location.X + 5, location.Y + 20);
            AddLocationToPolyline(location.X + 35, location.Y + 20);

            AddPolyline();
            AddLocationToPolyline(location.X + 5, location.Y + -20);
            AddLocationToPolyline(location.X + 35, location.Y + -20);

            AddPolyline();
            AddLocationToPolyline(location.X + 0, location.Y + 10);
            AddLocationToPolyline(location.X + 6, location.Y + 10);

            AddPolyline();
            AddLocationToPolyline(location.X + 0, location.Y + -10);
            AddLocationToPolyline(location.X + 6, location.Y + -10);

            // Same tip geometry as the OR gate, moved 5 right: the nose point is at about X+69.6.
            AddArc(location.X + 35, location.Y + -20, 40, 30, 90);
            AddArc(location.X + 35, location.Y + 20, 40, 270, 330);
        }

        protected override void LoadGraphicsFor_Invertor(TLocation location)
        {
            // The triangle is closed by repeating the first vertex, as polylines elsewhere here
            // are. Dropping the last point leaves the back edge undrawn.
            AddPolyline();
            AddLocationToPolyline(location.X + 0, location.Y + 20);
            AddLocationToPolyline(location.X + 0, location.Y + -20);
            AddLocationToPolyline(location.X + 40, location.Y + 0);
            AddLocationToPolyline(location.X + 0, location.Y + 20);
        }
    }
}
