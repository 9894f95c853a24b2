/*
 * Supplies the vector outlines of pin decoration symbols, one override per symbol kind, each drawn
 * at fixed integer offsets from the given location. Every figure is opened with AddPolyline or
 * AddPolygon and then fed vertices, so the order of calls decides which points are joined. AddArc
 * calls stand alone without an opening call. Because the offsets are constants, symbols do not
 * scale with the pin. Schmitt and DigitalSignalIn also take the rotation and pick a differently
 * laid out outline, and Schmitt reports through isMirrored whether it chose a flipped one.
 */
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.SymbolData
{
  /// <summary>
  /// Symbol data for pin symbol.
  /// </summary>
  public class PinSymbolData : BaseSymbolData
  {
    /// <summary>
    /// Closed triangle with its tip at the location and its base 6 to the right, 4 tall: (X+6,Y+2),
    /// (X,Y), (X+6,Y-2).
    /// </summary>
    protected override void LoadGraphicsFor_RightLeftSignalFlow(TLocation location)
    {
      AddPolygon();
      AddLocationToPolygon(location.X + 6, location.Y + 2);
      AddLocationToPolygon(location.X, location.Y);
      AddLocationToPolygon(location.X + 6, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Clock(TLocation location)
    {
      // Open chevron with its tip at the location and arms reaching 4 right and 2 up or down; as a
      // polyline, its two ends stay unjoined.
      AddPolyline();
      AddLocationToPolyline(location.X + 4, location.Y + 2);
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X + 4, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_ActiveLowInput(TLocation location)
    {
      // Right triangle with a vertical edge at X+6 rising 3 above the pin line; the last point
      // repeats the first to close the polyline.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X + 6, location.Y + 3);
      AddLocationToPolyline(location.X + 6, location.Y);
      AddLocationToPolyline(location.X, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_AnalogSignalIn(TLocation location)
    {
      // Two 2-tall ticks at X+2 and X-2, capped by a 0 to 180 arc of size 2 centred at (X,Y+2),
      // whose ends fall on the tops of the ticks.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X + 2, location.Y + 2);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddArc(location.X, location.Y + 2, 2, 0, 180);
    }

    /// <summary>
    /// Two diagonals crossing at the location, forming an X within a 4-by-4 box.
    /// </summary>
    protected override void LoadGraphicsFor_NotLogicConnection(TLocation location)
    {
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y + 2);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddLocationToPolyline(location.X + 2, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_PostponedOutput(TLocation location)
    {
      // Step shape: a line from 4 left at Y+2 to the location's column, then straight down to Y-2.
      AddPolyline();
      AddLocationToPolyline(location.X - 4, location.Y + 2);
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_OpenCollector(TLocation location)
    {
      // Diamond with vertices 2 away from the location on each axis, closed by repeating its start
      // point, then a separate bar level with its lower tip at Y-2.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Hiz(TLocation location)
    {
      // Triangle with a flat top at Y+2 from X+2 to X-2 and its apex at (X,Y-2), closed by
      // returning to the first vertex.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y + 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_HighCurrent(TLocation location)
    {
      // Right-pointing triangle: apex at (X+2,Y) and base at X-2 from Y+2 down to Y-2.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Pulse(TLocation location)
    {
      // Square pulse running left from the location: flat for 4, up 4, across 4, down 4, then flat
      // to X-12.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X - 4, location.Y);
      AddLocationToPolyline(location.X - 4, location.Y + 4);
      AddLocationToPolyline(location.X - 8, location.Y + 4);
      AddLocationToPolyline(location.X - 8, location.Y);
      AddLocationToPolyline(location.X - 12, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Delay(TLocation location)
    {
      // Two 4-tall vertical bars at X and X+10, joined by a line along the pin.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X + 10, location.Y);
      AddPolyline();
      AddLocationToPolyline(location.X + 10, location.Y + 2);
      AddLocationToPolyline(location.X + 10, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_ActiveLowOutput(TLocation location)
    {
      // Single stroke from the location rising 3 over 6 to the left, the mirror of the active-low
      // input slope.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X - 6, location.Y + 3);
    }


    /// <summary>
    /// A top bar at Y+4 from X-4 to X+5, a leg dropping from (X-2,Y+4) to (X-3,Y-5), and an arc of
    /// size 9 centred at (X+12,Y+2) between 173 and 244 degrees.
    /// </summary>
    protected override void LoadGraphicsFor_PiSymbol(TLocation location)
    {
      AddPolyline();
      AddLocationToPolyline(location.X - 4, location.Y + 4);
      AddLocationToPolyline(location.X + 5, location.Y + 4);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y + 4);
      AddLocationToPolyline(location.X - 3, location.Y - 5);
      AddArc(location.X + 12, location.Y + 2, 9, 173, 244);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_GreaterEqual(TLocation location)
    {
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 6);
      AddLocationToPolyline(location.X + 12, location.Y);
      AddLocationToPolyline(location.X, location.Y - 6);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y - 8);
      AddLocationToPolyline(location.X + 12, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_OpenCollectorPullUp(TLocation location)
    {
      // The same diamond and lower bar as the open-collector symbol, plus a bar through the centre
      // from X-2 to X+2.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y);

      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y - 2);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X + 2, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_OpenEmitter(TLocation location)
    {
      // Diamond traced counter-clockwise from its top vertex at (X,Y+2), followed by a bar along
      // its top at Y+2.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X, location.Y + 2);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddLocationToPolyline(location.X + 2, location.Y + 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_OpenEmitterPullUp(TLocation location)
    {
      // The open-emitter diamond and top bar, plus a bar through the centre at Y.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X, location.Y + 2);

      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddLocationToPolyline(location.X + 2, location.Y + 2);
      AddPolyline();
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X + 2, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_InputOutput(TLocation location)
    {
      // Two closed triangles spanning Y to Y+4, one pointing left to (X,Y+2) and one pointing
      // right to (X+13,Y+2), with a 1-unit gap between their bases at X+6 and X+7.
      AddPolygon();
      AddLocationToPolygon(location.X + 6, location.Y);
      AddLocationToPolygon(location.X, location.Y + 2);
      AddLocationToPolygon(location.X + 6, location.Y + 4);
      AddPolygon();
      AddLocationToPolygon(location.X + 7, location.Y);
      AddLocationToPolygon(location.X + 13, location.Y + 2);
      AddLocationToPolygon(location.X + 7, location.Y + 4);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_OpenCircuitOutput(TLocation location)
    {
      // The diamond alone, with the same vertices as in the open-collector symbol but without a
      // bar.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y);
      AddLocationToPolyline(location.X, location.Y + 2);
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 2, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_LeftRightSignalFlow(TLocation location)
    {
      // Closed triangle with its tip at the location and its base 6 to the left, the right-to-left
      // flow shape reversed.
      AddPolygon();
      AddLocationToPolygon(location.X, location.Y);
      AddLocationToPolygon(location.X - 6, location.Y + 2);
      AddLocationToPolygon(location.X - 6, location.Y - 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_BidirectionalSignalFlow(TLocation location)
    {
      // A left-pointing triangle identical to the right-to-left flow symbol, plus a right-pointing
      // one with its base at X+7 and its tip at (X+13,Y).
      AddPolygon();
      AddLocationToPolygon(location.X + 6, location.Y + 2);
      AddLocationToPolygon(location.X, location.Y);
      AddLocationToPolygon(location.X + 6, location.Y - 2);
      AddPolygon();
      AddLocationToPolygon(location.X + 7, location.Y + 2);
      AddLocationToPolygon(location.X + 7, location.Y - 2);
      AddLocationToPolygon(location.X + 13, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_LessEqual(TLocation location)
    {
      AddPolyline();
      AddLocationToPolyline(location.X + 12, location.Y + 6);
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X + 12, location.Y - 6);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y - 2);
      AddLocationToPolyline(location.X + 12, location.Y - 8);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Sigma(TLocation location)
    {
      // One seven-point polyline from the upper-right tip along the top bar, through the middle
      // point (X-2,Y), and along the bottom bar to the lower-right tip.
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y + 2);
      AddLocationToPolyline(location.X + 1, location.Y + 3);
      AddLocationToPolyline(location.X - 3, location.Y + 3);
      AddLocationToPolyline(location.X - 2, location.Y);
      AddLocationToPolyline(location.X - 4, location.Y - 4);
      AddLocationToPolyline(location.X + 1, location.Y - 4);
      AddLocationToPolyline(location.X + 2, location.Y - 3);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Dot(TLocation location)
    {
      // A 0 to 360 arc of size 3 around the location, giving a full circle.
      AddArc(location.X, location.Y, 3, 0, 360);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Schmitt(TLocation location, TRotationBy90 orientation, ref bool isMirrored)
    {
      // Rotations 0 and 90 share one outline, 180 has another, and any other value, such as 270,
      // reaches the last one. Each branch returns after setting isMirrored, so exactly one outline
      // is added.
      if (orientation == TRotationBy90.eRotate0 || orientation == TRotationBy90.eRotate90)
      {
        AddPolyline();
        AddLocationToPolyline(location.X, location.Y);
        AddLocationToPolyline(location.X + 4, location.Y + 1);
        AddLocationToPolyline(location.X + 4, location.Y + 7);
        AddLocationToPolyline(location.X + 16, location.Y + 8);
        AddLocationToPolyline(location.X + 12, location.Y + 7);
        AddLocationToPolyline(location.X + 12, location.Y + 1);
        AddLocationToPolyline(location.X, location.Y);
        isMirrored = false;
        return;
      }

      if (orientation == TRotationBy90.eRotate180)
      {
        // The first outline mirrored left to right and shifted down 8, each offset (dx,dy)
        // becoming (-dx,dy-8); for example, (4,1) becomes (-4,-7).
        AddPolyline();
        AddLocationToPolyline(location.X, location.Y - 8);
        AddLocationToPolyline(location.X - 4, location.Y - 7);
        AddLocationToPolyline(location.X - 4, location.Y - 1);
        AddLocationToPolyline(location.X - 16, location.Y);
        AddLocationToPolyline(location.X - 12, location.Y - 1);
        AddLocationToPolyline(location.X - 12, location.Y - 7);
        AddLocationToPolyline(location.X, location.Y - 8);
        isMirrored = true;
        return;
      }

      // The first outline flipped top to bottom within 0 to 8, each offset (dx,dy) becoming
      // (dx,8-dy); for example, (16,8) becomes (16,0).
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 8);
      AddLocationToPolyline(location.X + 4, location.Y + 7);
      AddLocationToPolyline(location.X + 4, location.Y + 1);
      AddLocationToPolyline(location.X + 16, location.Y);
      AddLocationToPolyline(location.X + 12, location.Y + 1);
      AddLocationToPolyline(location.X + 12, location.Y + 7);
      AddLocationToPolyline(location.X, location.Y + 8);
      isMirrored = true;
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_DigitalSignalIn(TLocation location, TRotationBy90 orientation)
    {
      // Rotations 0 and 90 get two horizontal bars 2 apart, (X-2..X+3,Y) and (X..X+5,Y+2), crossed
      // by two parallel strokes rising to the right; every other rotation takes the second layout.
      if (orientation == TRotationBy90.eRotate0 || orientation == TRotationBy90.eRotate90)
      {
        AddPolyline();
        AddLocationToPolyline(location.X - 2, location.Y);
        AddLocationToPolyline(location.X + 3, location.Y);
        AddPolyline();
        AddLocationToPolyline(location.X, location.Y + 2);
        AddLocationToPolyline(location.X + 5, location.Y + 2);
        AddPolyline();
        AddLocationToPolyline(location.X - 1, location.Y - 1);
        AddLocationToPolyline(location.X + 2, location.Y + 3);
        AddPolyline();
        AddLocationToPolyline(location.X + 1, location.Y - 1);
        AddLocationToPolyline(location.X + 4, location.Y + 3);
        return;
      }

      // Other rotations: bars at Y-1 and Y+1 drawn leftward, crossed by strokes leaning the other
      // way, for example from (X+1,Y-2) to (X-2,Y+2).
      AddPolyline();
      AddLocationToPolyline(location.X + 2, location.Y - 1);
      AddLocationToPolyline(location.X - 3, location.Y - 1);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 1);
      AddLocationToPolyline(location.X - 5, location.Y + 1);
      AddPolyline();
      AddLocationToPolyline(location.X + 1, location.Y - 2);
      AddLocationToPolyline(location.X - 2, location.Y + 2);
      AddPolyline();
      AddLocationToPolyline(location.X - 1, location.Y - 2);
      AddLocationToPolyline(location.X - 4, location.Y + 2);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_ShiftRight(TLocation location)
    {
      // Triangle with its tip at the location and its base at X+6 spanning Y±3. A tail runs out to
      // X+12 and back to X+6 before the lower half is closed, all as one polyline.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X + 6, location.Y + 3);
      AddLocationToPolyline(location.X + 6, location.Y);
      AddLocationToPolyline(location.X + 12, location.Y);
      AddLocationToPolyline(location.X + 6, location.Y);
      AddLocationToPolyline(location.X + 6, location.Y - 3);
      AddLocationToPolyline(location.X, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_ShiftLeft(TLocation location)
    {
      // A stem from the location to X+3, then an arrowhead with its tip at (X+6,Y) and its base at
      // X+3 spanning Y±2, ending back on the stem.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y);
      AddLocationToPolyline(location.X + 3, location.Y);
      AddLocationToPolyline(location.X + 3, location.Y + 2);
      AddLocationToPolyline(location.X + 6, location.Y);
      AddLocationToPolyline(location.X + 3, location.Y - 2);
      AddLocationToPolyline(location.X + 3, location.Y);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_GroupLine(TLocation location)
    {
      // Bracket 22 tall and 3 deep: its ends are at X and its spine runs at X+3 from Y+11 down to
      // Y-11.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 11);
      AddLocationToPolyline(location.X + 3, location.Y + 11);
      AddLocationToPolyline(location.X + 3, location.Y - 11);
      AddLocationToPolyline(location.X, location.Y - 11);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_GroupBinary(TLocation location)
    {
      // Brace bulging right from (X+1,Y) to (X+1,Y+6), with its point at (X+3,Y+3); it lies wholly
      // above the location.
      AddPolyline();
      AddLocationToPolyline(location.X + 1, location.Y);
      AddLocationToPolyline(location.X + 2, location.Y + 1);
      AddLocationToPolyline(location.X + 2, location.Y + 2);
      AddLocationToPolyline(location.X + 3, location.Y + 3);
      AddLocationToPolyline(location.X + 2, location.Y + 4);
      AddLocationToPolyline(location.X + 2, location.Y + 5);
      AddLocationToPolyline(location.X + 1, location.Y + 6);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_AndGate(TLocation location)
    {
      // Gate 40 wide and 40 tall: a straight back at X from Y-20 to Y+20, edges out to X+40, and a
      // front arc of size 20 centred at (X+40,Y) from 270 to 90 degrees, whose ends meet the
      // edges.
      AddArc(location.X + 40, location.Y, 20, 270, 90);
      AddPolyline();
      AddLocationToPolyline(location.X + 40, location.Y + 20);
      AddLocationToPolyline(location.X, location.Y + 20);
      AddLocationToPolyline(location.X, location.Y - 20);
      AddLocationToPolyline(location.X + 40, location.Y - 20);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_OrGate(TLocation location)
    {
      // Back arc of size 28 centred 20 left of the location, edges at Y±20 out to X+30, and 6-long
      // input stubs at Y±10. Two size-40 arcs form the front, each centred on one edge's end and
      // reaching the other; for example, the arc centred at (X+30,Y-20) ends at 90 degrees on
      // (X+30,Y+20).
      AddArc(location.X - 20, location.Y, 28, 315, 45);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 20);
      AddLocationToPolyline(location.X + 30, location.Y + 20);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y - 20);
      AddLocationToPolyline(location.X + 30, location.Y - 20);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 10);
      AddLocationToPolyline(location.X + 6, location.Y + 10);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y - 10);
      AddLocationToPolyline(location.X + 6, location.Y - 10);
      AddArc(location.X + 30, location.Y - 20, 40, 30, 90);
      AddArc(location.X + 30, location.Y + 20, 40, 270, 330);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_XorGate(TLocation location)
    {
      // The OR outline with its edges and front arcs moved 5 right (edges from X+5 to X+35, arcs
      // centred at X+35), plus a second back arc at X-15; the input stubs stay at X to X+6.
      AddArc(location.X - 15, location.Y, 28, 315, 45);
      AddArc(location.X - 20, location.Y, 28, 315, 45);
      AddPolyline();
      AddLocationToPolyline(location.X + 5, location.Y + 20);
      AddLocationToPolyline(location.X + 35, location.Y + 20);
      AddPolyline();
      AddLocationToPolyline(location.X + 5, location.Y - 20);
      AddLocationToPolyline(location.X + 35, location.Y - 20);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 10);
      AddLocationToPolyline(location.X + 6, location.Y + 10);
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y - 10);
      AddLocationToPolyline(location.X + 6, location.Y - 10);
      AddArc(location.X + 35, location.Y - 20, 40, 30, 90);
      AddArc(location.X + 35, location.Y + 20, 40, 270, 330);
    }

    /// <inheritdoc />
    protected override void LoadGraphicsFor_Invertor(TLocation location)
    {
      // Triangle 40 deep: a back at X from Y+20 to Y-20 and an apex at (X+40,Y), closed by
      // repeating the first vertex.
      AddPolyline();
      AddLocationToPolyline(location.X, location.Y + 20);
      AddLocationToPolyline(location.X, location.Y - 20);
      AddLocationToPolyline(location.X + 40, location.Y);
      AddLocationToPolyline(location.X, location.Y + 20);
    }
  }
}
