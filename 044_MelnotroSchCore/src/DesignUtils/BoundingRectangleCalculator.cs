/*
 * Computes axis-aligned bounding rectangles for schematic graphical objects, with Y growing upward
 * so Bottom is the minimum Y and Top the maximum. An instance keeps one running rectangle that
 * starts in an empty sentinel state, and every Process call only widens it through SetMin/SetMax,
 * so the first contribution sets all four edges. ProcessObject picks a per-shape handler from the
 * object's runtime interface, and components and containers call back into ProcessObject for each
 * child. Text sizes for labels, designators, comments and power net names are rough estimates and
 * are added only when processTexts is set. The static Calculate runs one pass and falls back to a
 * padded box around the object location when nothing contributed. TryExpandBBox works separately
 * on a Box2 and a whole sheet.
 */
using System;
using System.Linq;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Core.DataModelUtil;
using Melnotro.Sch.Interfaces;

namespace Melnotro.Sch.Core.DesignUtils
{
    /// <summary>
    /// Reuse an instance only after Reset, because processing never shrinks the accumulated
    /// rectangle.
    /// </summary>
    public class BoundingRectangleCalculator
    {
        /// <summary>
        /// When true, each polygon's box is inflated by a width looked up from its line width
        /// before it is merged.
        /// </summary>
        private readonly bool considerPolygonsLineWidth;
        /// <summary>
        /// When true, each pin's box is padded by 200000 on every side.
        /// </summary>
        private readonly bool inflatePins;
        /// <summary>
        /// Not readonly because the two-argument ProcessObject overload swaps it for one call and
        /// then restores it.
        /// </summary>
        private bool processTexts;
        /// <summary>
        /// Left/Bottom hold minima and Right/Top hold maxima; ClearRect's sentinel values mark it
        /// as empty.
        /// </summary>
        private rt_basic.TRect rect;

        public BoundingRectangleCalculator(bool processTexts = false, bool considerPolygonsLineWidth = true,
            bool inflatePins = true)
        {
            this.processTexts = processTexts;
            this.considerPolygonsLineWidth = considerPolygonsLineWidth;
            this.inflatePins = inflatePins;
            // Puts rect into the sentinel state so the first point's coordinates win every min/max
            // comparison.
            Reset();
        }

        /// <summary>
        /// Only grows the given box and never shrinks it. Blankets and wires add every vertex,
        /// other graphical objects add only their location point (their size is ignored), and any
        /// other objects or null vertex lists are skipped.
        /// </summary>
        public static Sch.Core.Model.Box2 TryExpandBBox(RT_SchDataModel.ISchDataSheet sheet, Sch.Core.Model.Box2 box)
        {
            var minX = box.Min.X;
            var minY = box.Min.Y;
            var maxX = box.Max.X;
            var maxY = box.Max.Y;

            void Extend(rt_basic.TLocation location)
            {
                if (location.X < minX) minX = location.X;
                if (location.X > maxX) maxX = location.X;
                if (location.Y < minY) minY = location.Y;
                if (location.Y > maxY) maxY = location.Y;
            }

            for (var i = 0; i < sheet.Count(); i++)
            {
                RT_SchDataModel.ISchDataObject obj = sheet.GetAt(i);
                if (obj is RT_SchDataModel.ISchDataBlanket blanket)
                {
                    RT_SchDataModel.ISchDataVertices vertices = blanket.GetVertices();
                    if (vertices == null) continue;
                    // Vertex indices run from 1 to Count inclusive.
                    for (var j = 1; j <= vertices.Count(); j++) Extend(vertices.GetLocation(j));
                }
                else if (obj is RT_SchDataModel.ISchDataWire wire)
                {
                    RT_SchDataModel.ISchDataVertices vertices = wire.GetVertices();
                    if (vertices == null) continue;
                    for (var j = 1; j <= vertices.Count(); j++) Extend(vertices.GetLocation(j));
                }
                else if (obj is RT_SchDataModel.ISchDataGraphicalObject gObj) Extend(gObj.GetLocation());
            }

            return new Model.Box2(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// Returns a default TRect when the object is null. For an object with no handler, or only
        /// hidden texts, the rect stays empty and is replaced by the location padded by 500000 on
        /// each side.
        /// </summary>
        public static rt_basic.TRect Calculate(RT_SchDataModel.ISchDataGraphicalObject dataObject,
            bool processTexts = false)
        {
            if (dataObject == null) return new rt_basic.TRect();

            var calculator = new BoundingRectangleCalculator(processTexts);
            calculator.ProcessObject(dataObject);
            // Without this fallback the int.MaxValue/int.MinValue sentinel would be returned as if
            // it were a real rectangle.
            if (calculator.IsEmpty()) calculator.AddInPointRect(dataObject);
            return calculator.GetRect();
        }

        /// <summary>
        /// Grows each side outward by offset, so the size grows by twice the offset. A negative
        /// offset shrinks it.
        /// </summary>
        public static void ExpandRectangle(ref rt_basic.TRect rect, int offset)
        {
            rect.Left -= offset;
            rect.Bottom -= offset;
            rect.Right += offset;
            rect.Top += offset;
        }

        /// <summary>
        /// Widens rect just enough to contain point.
        /// </summary>
        public static void ProcessPoint(ref rt_basic.TRect rect, rt_basic.TLocation point)
        {
            SetMin(ref rect.Left, point.X);
            SetMax(ref rect.Right, point.X);
            SetMin(ref rect.Bottom, point.Y);
            SetMax(ref rect.Top, point.Y);
        }

        private static void SetMin(ref int a, int b)
        {
            if (b < a) a = b;
        }

        private static void SetMax(ref int a, int b)
        {
            if (b > a) a = b;
        }

        /// <summary>
        /// Union of two rectangles. It assumes other is already normalized, with Left &lt;= Right
        /// and Bottom &lt;= Top.
        /// </summary>
        public static void ProcessRect(ref rt_basic.TRect rect, rt_basic.TRect other)
        {
            SetMin(ref rect.Left, other.Left);
            SetMax(ref rect.Right, other.Right);
            SetMin(ref rect.Bottom, other.Bottom);
            SetMax(ref rect.Top, other.Top);
        }

        /// <summary>
        /// An inverted rectangle, so that any point merged with SetMin/SetMax replaces all four
        /// edges. IsEmpty checks for exactly these four values.
        /// </summary>
        public static void ClearRect(out rt_basic.TRect rect)
        {
            rect.Left = int.MaxValue;
            rect.Bottom = int.MaxValue;
            rect.Top = int.MinValue;
            rect.Right = int.MinValue;
        }

        /// <summary>
        /// Lets one call process texts, or skip them, without changing the instance setting for
        /// later calls.
        /// </summary>
        public void ProcessObject(RT_SchDataModel.ISchDataGraphicalObject dataObject, bool processTexts)
        {
            var OldProc = this.processTexts;
            this.processTexts = processTexts;
            ProcessObject(dataObject);
            this.processTexts = OldProc;
        }

        /// <summary>
        /// The first matching interface wins, so an object that implements several of them is
        /// measured only by the earliest branch. Null input and unmatched types, including
        /// non-graphical children cast to null, add nothing.
        /// </summary>
        public void ProcessObject(RT_SchDataModel.ISchDataGraphicalObject dataObject)
        {
            var schData = dataObject;
            if (schData == null) return;

            if (schData is RT_SchDataModel.ISchDataRectangularEntryContainer rectEntryContainer)
                ProcessRectangularContainer(rectEntryContainer);
            else if (schData is RT_SchDataModel.ISchDataRectangle rectA) ProcessRectangle(rectA);
            else if (schData is RT_SchDataModel.ISchDataLine line) ProcessLine(line);
            else if (schData is RT_SchDataModel.ISchDataEllipse ellipseA) ProcessEllipse(ellipseA);
            else if (schData is RT_SchDataModel.ISchDataArc arc) ProcessArc(arc);
            else if (schData is RT_SchDataModel.ISchDataPin schDataPin) ProcessPin(schDataPin);
            else if (schData is RT_SchDataModel.ISchDataPolygon polygon) ProcessPolygon(polygon);
            else if (schData is RT_SchDataModel.ISchDataPort port) ProcessPort(port);
            else if (schData is RT_SchDataModel.ISchDataPower schDataPower) ProcessPower(schDataPower);
            else if (schData is RT_SchDataModel.ISchDataLabel label) ProcessLabel(label);
            else if (schData is RT_SchDataModel.ISchDataComponent SchDataComp) ProcessComponent(SchDataComp);
        }

        /// <summary>
        /// Pads by 500000 per side. If rect already holds data, the padding applies to the whole
        /// accumulated rect, not just the location.
        /// </summary>
        public void AddInPointRect(RT_SchDataModel.ISchDataGraphicalObject dataObject)
        {
            this.ProcessPoint(dataObject.GetLocation());
            Expand(500000);
        }

        public rt_basic.TRect GetRect()
        {
            return this.rect;
        }

        public void Reset()
        {
            ClearRect(out this.rect);
        }

        /// <summary>
        /// True only while all four edges still hold the ClearRect sentinel values.
        /// </summary>
        public bool IsEmpty()
        {
            return this.rect.Left == int.MaxValue &&
                   this.rect.Bottom == int.MaxValue &&
                   this.rect.Top == int.MinValue &&
                   this.rect.Right == int.MinValue;
        }

        /// <summary>
        /// Skipped when empty so the sentinel values are not shifted, which would break IsEmpty and
        /// could overflow.
        /// </summary>
        public void MoveBy(int dx, int dy)
        {
            if (!IsEmpty()) MoveRect(ref this.rect, dx, dy);
        }

        private void Expand(int offset)
        {
            rect.Left -= offset;
            rect.Bottom -= offset;
            rect.Right += offset;
            rect.Top += offset;
        }

        private void ProcessPoint(rt_basic.TLocation point)
        {
            SetMin(ref this.rect.Left, point.X);
            SetMax(ref this.rect.Right, point.X);
            SetMin(ref this.rect.Bottom, point.Y);
            SetMax(ref this.rect.Top, point.Y);
        }

        /// <summary>
        /// Scales a base unit of 100000 per style. xsize is the symbol's reach along its
        /// orientation and ysize the half-extent across it. For example, ePowerBar gives 2000000 by
        /// 1500000. The default case returns 10 by 10 rather than a multiple of the base unit.
        /// </summary>
        private void GetPowerObjectDimensions(Rt_Schematic.TPowerObjectStyle style, out int xsize, out int ysize)
        {
            xsize = 100000;
            ysize = 100000;

            switch (style)
            {
                case Rt_Schematic.TPowerObjectStyle.ePowerGndPower:
                case Rt_Schematic.TPowerObjectStyle.ePowerGndSignal:
                case Rt_Schematic.TPowerObjectStyle.ePowerGndEarth:
                    xsize = xsize * 10;
                    ysize = ysize * 3;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerGndDigital:
                    xsize = xsize * 10;
                    ysize = ysize * 5;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerGndEarthSignal:
                    xsize = xsize * 10;
                    ysize = ysize * 4;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerCircle:
                case Rt_Schematic.TPowerObjectStyle.ePowerArrow:
                    xsize = xsize * 20;
                    ysize = ysize * 10;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerBar:
                    xsize = xsize * 20;
                    ysize = ysize * 15;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerWave:
                    xsize = xsize * 26;
                    ysize = ysize * 16;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerPowerGround:
                    xsize = xsize * 30;
                    ysize = ysize * 16;
                    break;

                case Rt_Schematic.TPowerObjectStyle.ePowerGndPGND:
                    xsize = xsize * 20;
                    ysize = ysize * 16;
                    break;

                default:
                    xsize = 10;
                    ysize = 10;
                    break;
            }
        }

        /// <summary>
        /// For eRotate0 with ePowerBar at (0,0), this adds x 0..2000000 and y -1500000..1500000. At
        /// 90 and 270 the roles swap, so dy spans X and dx spans Y. An orientation outside the four
        /// cases adds no symbol box.
        /// </summary>
        private void ProcessPower(RT_SchDataModel.ISchDataPower power)
        {
            var pos = power.GetLocation();

            int dx, dy;
            GetPowerObjectDimensions(power.GetStyle(), out dx, out dy);

            switch (power.GetOrientation())
            {
                case Rt_Schematic.TRotationBy90.eRotate0:
                    SetMin(ref this.rect.Left, pos.X);
                    SetMax(ref this.rect.Right, pos.X + dx);
                    SetMin(ref this.rect.Bottom, pos.Y - dy);
                    SetMax(ref this.rect.Top, pos.Y + dy);
                    break;

                case Rt_Schematic.TRotationBy90.eRotate90:
                    SetMin(ref this.rect.Left, pos.X - dy);
                    SetMax(ref this.rect.Right, pos.X + dy);
                    SetMin(ref this.rect.Bottom, pos.Y);
                    SetMax(ref this.rect.Top, pos.Y + dx);
                    break;

                case Rt_Schematic.TRotationBy90.eRotate180:
                    SetMin(ref this.rect.Left, pos.X - dx);
                    SetMax(ref this.rect.Right, pos.X);
                    SetMin(ref this.rect.Bottom, pos.Y - dy);
                    SetMax(ref this.rect.Top, pos.Y + dy);
                    break;

                case Rt_Schematic.TRotationBy90.eRotate270:
                    SetMin(ref this.rect.Left, pos.X - dy);
                    SetMax(ref this.rect.Right, pos.X + dy);
                    SetMin(ref this.rect.Bottom, pos.Y - dx);
                    SetMax(ref this.rect.Top, pos.Y);
                    break;
            }

            // The net name is estimated only when texts are enabled and the object shows its net
            // name.
            if (processTexts && power.GetShowNetName()) ProcessPowerLabel(power);
        }

        /// <summary>
        /// Styles at or after ePortNoneVertical in enum order count as vertical. Width runs from
        /// the location along the port axis, and half the height lies on each side. For example, a
        /// horizontal port at (0,0) with width 3000000 and height 1000000 adds x 0..3000000 and y
        /// -500000..500000.
        /// </summary>
        private void ProcessPort(RT_SchDataModel.ISchDataPort port)
        {
            var pos = port.GetLocation();
            var vert = port.GetStyle() >= Rt_Schematic.TPortArrowStyle.ePortNoneVertical;
            int width = port.GetWidth(), extwidth = port.GetHeight() / 2;

            if (vert)
            {
                SetMin(ref this.rect.Left, pos.X - extwidth);
                SetMax(ref this.rect.Right, pos.X + extwidth);
                SetMin(ref this.rect.Bottom, pos.Y);
                SetMax(ref this.rect.Top, pos.Y + width);
            }
            else
            {
                SetMin(ref this.rect.Left, pos.X);
                SetMax(ref this.rect.Right, pos.X + width);
                SetMin(ref this.rect.Bottom, pos.Y - extwidth);
                SetMax(ref this.rect.Top, pos.Y + extwidth);
            }
        }

        /// <summary>
        /// Starts with a zero-size box at the pin location and extends it by the pin length in the
        /// orientation direction. For example, eRotate180 with X 1000000 and length 300000 gives
        /// Left 700000. The box is built locally so the inflation applies only to this pin.
        /// </summary>
        private void ProcessPin(RT_SchDataModel.ISchDataPin pin)
        {
            var loc = pin.GetLocation();
            rt_basic.TRect localRect;
            localRect.Left = localRect.Right = loc.X;
            localRect.Top = localRect.Bottom = loc.Y;

            var pinLength = pin.GetPinLength();
            switch (pin.GetOrientation())
            {
                case Rt_Schematic.TRotationBy90.eRotate0:
                    pinLength += loc.X;
                    SetMax(ref localRect.Right, pinLength);
                    break;

                case Rt_Schematic.TRotationBy90.eRotate90:
                    pinLength += loc.Y;
                    SetMax(ref localRect.Top, pinLength);
                    break;

                case Rt_Schematic.TRotationBy90.eRotate180:
                    pinLength = loc.X - pinLength;
                    SetMin(ref localRect.Left, pinLength);
                    break;

                case Rt_Schematic.TRotationBy90.eRotate270:
                    pinLength = loc.Y - pinLength;
                    SetMin(ref localRect.Bottom, pinLength);
                    break;
            }

            if (inflatePins) ExpandRectangle(ref localRect, 200000);
            ProcessRect(ref rect, localRect);
        }

        /// <summary>
        /// Children are processed first, then designator and comment. ProcessLabel returns early
        /// for null labels or when texts are off.
        /// </summary>
        private void ProcessComponent(RT_SchDataModel.ISchDataComponent component)
        {
            ProcessContainer(component);
            ProcessLabel(component.GetDesignator());
            ProcessLabel(component.GetComment());
        }

        /// <summary>
        /// Children that are not graphical objects become null through the cast, and ProcessObject
        /// ignores them.
        /// </summary>
        private void ProcessContainer(RT_SchDataModel.ISchDataContainer container)
        {
            var count = container.Count();
            for (var i = 0; i < count; i++)
                ProcessObject(container.GetAt(i) as RT_SchDataModel.ISchDataGraphicalObject);
        }

        /// <summary>
        /// Only the two endpoints count; line width is not added.
        /// </summary>
        private void ProcessLine(RT_SchDataModel.ISchDataLine line)
        {
            this.ProcessPoint(line.GetLocation());
            this.ProcessPoint(line.GetCorner());
        }

        private void ProcessRectangle(RT_SchDataModel.ISchDataRectangle rectangle)
        {
            this.ProcessPoint(rectangle.GetLocation());
            this.ProcessPoint(rectangle.GetCorner());
        }

        /// <summary>
        /// Returns the absolute difference folded into 0..180. For example, 350 and 10 give 340,
        /// which folds to 20.
        /// </summary>
        private double AngleDifference(double angle1, double angle2)
        {
            var angle = angle1 - angle2;
            if (angle < 0d) angle = -angle;
            while (angle >= 360d) angle -= 360d;
            if (angle > 180d) angle = 360d - angle;

            return angle;
        }

        /// <summary>
        /// The second clause covers arcs whose begAngle was made negative because they wrap through
        /// 0. For example, with begAngle -30, angle 350 becomes -10, which is at least -30, so it
        /// counts as inside.
        /// </summary>
        private bool AngleBetween(double begAngle, double endAngle, double angle)
        {
            return (begAngle <= angle && endAngle >= angle) || (begAngle < 0d && begAngle <= angle - 360d);
        }

        /// <summary>
        /// Returns how far the arc reaches from its centre toward the axis direction angle. It uses
        /// r1 along that axis and r2 across it. If the arc covers the direction, the full r1 is
        /// returned. Otherwise the nearer endpoint's angle offset is turned into an ellipse
        /// coordinate r1*cos(t), where tan t = tan(offset)*r1/r2. For a circle of radius 1000 and
        /// an offset of 60, tan is about 1.732, cos is 0.5, and the result is 500.
        /// </summary>
        private int GetArcBoundaryDistance(double begAngle, double endAngle, double angle, double r1, double r2)
        {
            if (AngleBetween(begAngle, endAngle, angle)) return (int) r1;

            var angleDiff = Math.Min(AngleDifference(endAngle, angle), AngleDifference(angle, begAngle));
            // Near 90 degrees the tangent grows without bound, so an endpoint within 1 degree of
            // perpendicular is taken to reach 0.
            if (AngleDifference(angleDiff, 90d) < 1) return 0;

            var tan = Math.Tan(angleDiff * Math.PI / 180d) * r1 / r2;

            var cos = 1d / Math.Sqrt(1d + tan * tan);
            var result = r1 * cos;
            // cos is always positive, so when the nearer endpoint lies more than 90 degrees away
            // the sign is flipped. This places the reach on the opposite side of the centre.
            if ((angleDiff > 90d) != result < 0d) result = -result;
            return (int) result;
        }

        /// <summary>
        /// Each of the four edges is computed only if the current rect does not already reach the
        /// full-radius extreme on that side. The SetMin/SetMax calls mean the result can only widen
        /// rect. On an empty rect every test passes.
        /// </summary>
        private void ProcessArc(RT_SchDataModel.ISchDataArc arc)
        {
            var loc = arc.GetLocation();
            var begAngle = arc.GetStartAngle();
            var endAngle = arc.GetEndAngle();
            var r1 = arc.GetRadius();
            // Plain arcs use the same radius on both axes.
            var r2 = arc is RT_SchDataModel.ISchDataEllipticalArc earc ? earc.GetSecondaryRadius() : r1;

            // An arc from 300 to 60 wraps through 0. It becomes -60..60 so that the comparisons in
            // AngleBetween see 0 as inside.
            if (begAngle > endAngle) begAngle -= 360d;

            if (rect.Right < loc.X + r1)
            {
                var dx = GetArcBoundaryDistance(begAngle, endAngle, 0, r1, r2);
                SetMax(ref rect.Right, loc.X + dx);
            }

            if (rect.Top < loc.Y + r2)
            {
                var dy = GetArcBoundaryDistance(begAngle, endAngle, 90d, r2, r1);
                SetMax(ref rect.Top, loc.Y + dy);
            }

            if (rect.Left > loc.X - r1)
            {
                var dx = GetArcBoundaryDistance(begAngle, endAngle, 180d, r1, r2);
                SetMin(ref rect.Left, loc.X - dx);
            }

            if (rect.Bottom > loc.Y - r2)
            {
                var dy = GetArcBoundaryDistance(begAngle, endAngle, 270d, r2, r1);
                SetMin(ref rect.Bottom, loc.Y - dy);
            }
        }

        /// <summary>
        /// Treats the ellipse as a full shape, with r1 on the X axis and r2 on the Y axis.
        /// </summary>
        private void ProcessEllipse(RT_SchDataModel.ISchDataEllipse ellipse)
        {
            var loc = ellipse.GetLocation();
            var r1 = ellipse.GetRadius();
            var r2 = ellipse.GetSecondaryRadius();
            SetMin(ref this.rect.Left, loc.X - r1);
            SetMax(ref this.rect.Right, loc.X + r1);
            SetMin(ref this.rect.Bottom, loc.Y - r2);
            SetMax(ref this.rect.Top, loc.Y + r2);
        }

        /// <summary>
        /// Vertices are 1-based. With no vertices the method returns before touching rect. The box
        /// is collected locally so that the line-width inflation applies only to this polygon.
        /// </summary>
        private void ProcessPolygon(RT_SchDataModel.ISchDataPolygon polygon)
        {
            var vertices = polygon.GetVertices();
            var count = vertices.Count();

            if (count == 0) return;

            rt_basic.TRect localRect;
            ClearRect(out localRect);
            for (var i = 1; i <= count; i++) ProcessPoint(ref localRect, vertices.GetLocation(i));

            if (considerPolygonsLineWidth)
            {
                var lineWidth = polygon.GetLineWidth();
                // The line width enum value is used as an index into a width table, and buses use
                // their own table.
                var inflate = polygon is RT_SchDataModel.ISchDataBus
                    ? Sch.DataModel.Utils.RtSchematicExt.BusLineWidthArray[(int) lineWidth]
                    : Sch.DataModel.Utils.RtSchematicExt.LineWidthArray[(int) lineWidth];

                ExpandRectangle(ref localRect, inflate);
            }

            ProcessRect(ref rect, localRect);
        }

        private void MoveRect(ref rt_basic.TRect rect, int dx, int dy)
        {
            rect.Left += dx;
            rect.Right += dx;
            rect.Bottom += dy;
            rect.Top += dy;
        }

        /// <summary>
        /// Rotates about the origin counterclockwise by a multiple of 90 degrees, with tmp saving
        /// Left before it is overwritten. For eRotate90, L0 B0 R10 T2 becomes L-2 B0 R0 T10.
        /// eRotate0 and other values leave the rect unchanged.
        /// </summary>
        private void RotateRect(ref rt_basic.TRect rect, Rt_Schematic.TRotationBy90 orientation)
        {
            var tmp = rect.Left;

            switch (orientation)
            {
                default:
                    break;

                case Rt_Schematic.TRotationBy90.eRotate90:
                    rect.Left = -rect.Top;
                    rect.Top = rect.Right;
                    rect.Right = -rect.Bottom;
                    rect.Bottom = tmp;
                    break;

                case Rt_Schematic.TRotationBy90.eRotate180:
                    rect.Left = -rect.Right;
                    rect.Right = -tmp;
                    tmp = rect.Top;
                    rect.Top = -rect.Bottom;
                    rect.Bottom = -tmp;
                    break;

                case Rt_Schematic.TRotationBy90.eRotate270:
                    rect.Left = rect.Bottom;
                    rect.Bottom = -rect.Right;
                    rect.Right = rect.Top;
                    rect.Top = -tmp;
                    break;
            }
        }

        /// <summary>
        /// Reads the justification as a 3-by-3 grid. value/3 picks the vertical anchor (0 bottom, 1
        /// middle, 2 top) and value%3 the horizontal one (0 left, 1 centre, 2 right). The size is
        /// kept and the rect is re-placed relative to the origin. For example, value 4 with width
        /// 800 and height 1000 gives L-400 B-500 R400 T500.
        /// </summary>
        private void JustifyRect(ref rt_basic.TRect rect, Rt_Schematic.TTextJustification justification)
        {
            var just = (int) justification;
            var justX = just % 3;

            var width = rect.Right - rect.Left;
            var height = rect.Top - rect.Bottom;

            if (just < 3)
                rect.Bottom = 0;
            else if (just < 6)
                rect.Bottom = -height / 2;
            else
                rect.Bottom = -height;

            if (justX == 0)
                rect.Left = 0;
            else if (justX == 1)
                rect.Left = -width / 2;
            else
                rect.Left = -width;

            rect.Top = rect.Bottom + height;
            rect.Right = rect.Left + width;
        }

        /// <summary>
        /// A fixed estimate: height 1000000, and 400000 of width per character. Five characters
        /// give 2000000.
        /// </summary>
        private void GetLabelWidthAndHeight(RT_SchDataModel.ISchDataLabel label, out int width, out int height)
        {
            var s = label.GetText();

            height = 1000000;
            width = 800000 * s.Length / 2;
        }

        /// <summary>
        /// Justifies around the origin, rotates about the origin, then moves to the location.
        /// Rotating after the move would swing the box around the sheet origin instead. Hidden
        /// complex texts are skipped.
        /// </summary>
        private void ProcessLabel(RT_SchDataModel.ISchDataLabel label)
        {
            if (!processTexts || label == null || label.GetText() == null) return;
            if (label is RT_SchDataModel.ISchDataComplexText complexText && complexText.GetIsHidden()) return;

            int width, height;
            GetLabelWidthAndHeight(label, out width, out height);

            var localRect = new rt_basic.TRect();
            localRect.Left = 0;
            localRect.Right = width;
            localRect.Bottom = 0;
            localRect.Top = height;

            var loc = label.GetLocation();
            JustifyRect(ref localRect, label.GetJustification());
            RotateRect(ref localRect, label.GetOrientation());
            MoveRect(ref localRect, loc.X, loc.Y);
            ProcessRect(ref rect, localRect);
        }

        /// <summary>
        /// Places the estimated name box beyond the symbol's far end, relative to the location,
        /// then moves it there. For ePowerBar at eRotate0 with five characters, Left is 2200000,
        /// Right is 4400000 (an extra gap at the far end), and y is -500000..500000. At 90 and 270
        /// the text is stacked directly past dx with no gap. An orientation outside the four cases
        /// leaves a zero box at the location.
        /// </summary>
        private void ProcessPowerLabel(RT_SchDataModel.ISchDataPower power)
        {
            if (power == null || power.GetText() == null) return;

            int dx, dy, sx, sy, hw, hh, gap;
            rt_basic.TRect localRect;

            GetPowerObjectDimensions(power.GetStyle(), out dx, out dy);
            GetLabelWidthAndHeight(power, out sx, out sy);
            hw = sx / 2;
            hh = sy / 2;

            localRect = new rt_basic.TRect();
            gap = 200000;

            switch (power.GetOrientation())
            {
                case Rt_Schematic.TRotationBy90.eRotate0:
                    localRect.Left = dx + gap;
                    localRect.Right = localRect.Left + sx + gap;
                    localRect.Top = hh;
                    localRect.Bottom = -hh;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate90:
                    localRect.Left = -hw;
                    localRect.Right = hw;
                    localRect.Top = dx + sy;
                    localRect.Bottom = dx;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate180:
                    localRect.Right = -dx - gap;
                    localRect.Left = localRect.Right - sx - gap;
                    localRect.Top = hh;
                    localRect.Bottom = -hh;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate270:
                    localRect.Left = -hw;
                    localRect.Right = hw;
                    localRect.Top = -dx;
                    localRect.Bottom = -dx - sy;
                    break;
            }

            var loc = power.GetLocation();
            MoveRect(ref localRect, loc.X, loc.Y);
            ProcessRect(ref rect, localRect);
        }

        /// <summary>
        /// Treats the location as the top-left corner and extends the box down by YSize and right
        /// by XSize. Entries inside the container are not visited.
        /// </summary>
        private void ProcessRectangularContainer(RT_SchDataModel.ISchDataRectangularEntryContainer schData)
        {
            rt_basic.TLocation loc = schData.GetLocation();
            ProcessPoint(ref rect, loc);
            SetMin(ref rect.Bottom, loc.Y - schData.GetYSize());
            SetMax(ref rect.Right, loc.X + schData.GetXSize());
        }
    }
}
