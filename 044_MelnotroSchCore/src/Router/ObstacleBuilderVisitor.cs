/*
 * Walks schematic objects and reports obstacle cells through a caller-supplied Action(x, y, fee)
 * callback. Wires, buses and harnesses report segment endpoints and each grid step along straight
 * segments; parts, ports, power objects, sheet symbols, cross-sheet and harness connectors report
 * their grid-snapped outline plus each pin; junctions, attached directives and net labels report
 * their location, and net labels also report cells under their text. Several object types report
 * nothing. One bounding-rectangle calculator is reused and reset for each object, so an instance
 * should not visit from two threads at once.
 */
using System;
using Melnotro.Sch.Base;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Extensions;
using rt_basic;
using Rt_Schematic;
using SchematicObject = Melnotro.Sch.Core.Design.SchematicObject;

namespace Melnotro.Sch.Core.Router
{
    public class ObstacleBuilderVisitor : ISchObjectVisitor
    {
        private readonly int gridSize;
        private readonly IDataProvider dataProvider;
        private readonly BoundingRectangleCalculator bboxCalculator = new BoundingRectangleCalculator(false, false, false);
        /// <summary>
        /// Resets the shared calculator before handing it out, so each object's rectangle starts
        /// empty; the same instance is returned every time, so a previous result is lost once this
        /// is called again.
        /// </summary>
        private BoundingRectangleCalculator GetBoundingRectangleCalculator()
        {
            bboxCalculator.Reset();
            return bboxCalculator;
        }

        public ObstacleBuilderVisitor(int gridSize, IDataProvider dataProvider)
        {
            this.gridSize  = gridSize;
            this.dataProvider = dataProvider;
        }
        /// <summary>
        /// Receives x, y and a fee for each reported cell; it must be set before any visit that
        /// reports, since invoking a null delegate throws NullReferenceException.
        /// </summary>
        public Action<int, int, int> Action { get; set; } 

        private void Visit(Connection connection)
        {
            var segments = connection.GetSegments();
            foreach (var segment in segments)
            {
                var (from, to) =  segment.GetPoints();
                // Only a purely horizontal segment steps in x and only a purely vertical one in y;
                // a diagonal or zero-length segment leaves both deltas zero, so the walk below is
                // skipped and just the endpoints get a fee.
                int delta_x = from.X != to.X && from.Y == to.Y ? gridSize : 0;
                int delta_y = from.X == to.X && from.Y != to.Y ? gridSize : 0;
                Action(from.X, from.Y, 500);
                Action(to.X, to.Y, 500);
                var point = from;
                if (delta_x != delta_y)
                {
                    // Steps by +gridSize while the point compares below the end, so the end point
                    // gets only its endpoint fee; e.g. (0,0) to (30,0) with grid 10 reports (0,0),
                    // (10,0) and (20,0) with IntersectNetFee.
                    while (point.CompareTo(to) < 0)
                    {
                        Action(point.X, point.Y, RouterConfig.IntersectNetFee); 
                        point = new Point(point.X + delta_x, point.Y + delta_y); 
                    }
                }
            }
        }

        /// <summary>
        /// The rectangle is computed around the part's own schematic data, so it is moved by the
        /// difference between the part location and that data's location before its outline gets
        /// IntersectPartFee; every pin location then gets the caller's pin fee.
        /// </summary>
        private void Visit(PartBase partBase, int pinsFee)
        {
            // Visit objects in part frame
            var boundingRectangleCalculator = GetBoundingRectangleCalculator();
            boundingRectangleCalculator.ProcessObject(partBase.SchData);
            var offset = Point.Diff(partBase.Location, partBase.SchData.GetLocation().ToPoint());
            Process(boundingRectangleCalculator.GetRect(), RouterConfig.IntersectPartFee, offset);
            foreach (Design.PinBase pin in partBase.GetPinsBase(false))
            {
                Point p = pin.Location;
                Action(p.X, p.Y, pinsFee);
            }
        }
        
        public void Visit(Blanket blanket)
        {
            // Do nothing
        }

        public void Visit(Design.Bus bus)
        {
            Visit(bus as Connection);
        }

        public void Visit(BusEmpty busEmpty)
        {
        }

        public void Visit(BusEntry busEntry)
        {
        }

        public void Visit(CompileMask compileMask)
        {
            // Do nothing
        }

        public void Visit(CrossSheetConnector crossSheet)
        {
            Visit(crossSheet, RouterConfig.IntersectPinFee);
        }

        public void Visit(DifferentialPair diffPair)
        {
            // Only a directive attached to a connection counts, with ids resolved through the data
            // provider; a floating one reports nothing.
            if (!diffPair.IsFloating(id => dataProvider.GetObject(id) as Connection))
                Action(diffPair.Location.X, diffPair.Location.Y, RouterConfig.IntersectDiffPairFee);
        }

        public void Visit(HarnessConnector harnessConnector)
        {
            Visit(harnessConnector, RouterConfig.IntersectSheetEntryHarnessEntryFee);
        }

        public void Visit(ManualJunction manualJunction)
        {
            // Some crossings are allowed, but we don't know what nets are
            Action(manualJunction.Location.X, manualJunction.Location.Y, 1000);
        }

        public void Visit(Design.Net net)
        {
            Visit(net as Connection);
        }

        public void Visit(NetEmpty netEmpty)
        {
        }

        public void Visit(Design.NetLabel netLabel)
        {
            if (!netLabel.IsFloating(dataProvider.GetObject))
                Action(netLabel.Location.X, netLabel.Location.Y, RouterConfig.IntersectNetLabelFee); 
            
            // The text does not "anneal" to grid - account for the text
            var boundingRectangleCalculator = GetBoundingRectangleCalculator();
            boundingRectangleCalculator.ProcessObject(netLabel.SchData, true);
            var rect = boundingRectangleCalculator.GetRect();
            // Only unrotated and 90-degree labels report text cells; any other orientation reports
            // just the anchor point above.
            if (netLabel.Orientation == TRotationBy90.e_Rotate0) // no rotation normal orientation of the text
            {
                // add row of obstacles for horizontal text
                int y = GeomUtils.SnapToGrid(rect.Bottom, gridSize);
                // One row along the snapped bottom edge, from the snapped left edge while x stays
                // within the right edge.
                for (int x = GeomUtils.SnapToGrid(rect.Left, gridSize); x <= rect.Right; x += gridSize)
                {
                    Action(x, y, RouterConfig.IntersectTextFee);
                }
            } 
            else if (netLabel.Orientation == TRotationBy90.e_Rotate90) //  wire orientation
            {
                // One column along the snapped right edge, from the snapped bottom while y stays
                // within the top.
                int x = GeomUtils.SnapToGrid(rect.Right, gridSize);
                for (int y = GeomUtils.SnapToGrid(rect.Bottom, gridSize); y <= rect.Top; y += gridSize)
                {
                    Action(x, y, RouterConfig.IntersectTextFee);
                }
            }
        }

        public void Visit(Design.NoErc noErc)
        {
            if (!noErc.IsFloating(id => dataProvider.GetObject(id) as Connection))
                Action(noErc.Location.X, noErc.Location.Y, RouterConfig.IntersectNoErcFee);
        }

        public void Visit(ParameterSet parameterSet)
        {
            if (!parameterSet.IsFloating(id => dataProvider.GetObject(id) as Connection))
                Action(parameterSet.Location.X, parameterSet.Location.Y, RouterConfig.IntersectParameterSetFee);
        }
        
        public void Visit(Design.Part part)
        {
            Visit(part, RouterConfig.IntersectPinFee);
        }

        public void Visit(Design.Port port)
        {
            Visit(port, RouterConfig.IntersectPinFee);
        }

        public void Visit(Design.PowerObject powerObject)
        {
            Visit(powerObject, RouterConfig.IntersectPinFee);
        }

        public void Visit(Probe probe)
        {
            if (!probe.IsFloating(id => dataProvider.GetObject(id) as Connection))
                Action(probe.Location.X, probe.Location.Y, 1000);
        }

        public void Visit(Design.SheetSymbol sheetSymbol)
        {
            Visit(sheetSymbol, RouterConfig.IntersectSheetEntryHarnessEntryFee);
        }

        public void Visit(SignalHarness signalHarness)
        {
            Visit(signalHarness as Connection);
        }

        public void Visit(SignalHarnessEmpty signalHarnessEmpty)
        {
        }

        public void Visit(BaseObject baseObject)
        {
            // Do nothing
        }

        public void Visit(Design.Polygon polygon)
        {
            // Do nothing
        }

        public void Visit(NoErcInactive noErcInactive)
        {
            // Do nothing
        }

        public void Visit(BlanketCollapsed blanketCollapsed)
        {
            // Do nothing
        }

        public void Visit(CompileMaskCollapsed compileMaskCollapsed)
        {
            // Do nothing
        }

        /// <summary>
        /// Reports only the outline, never the interior: after shifting and shrinking to grid, the
        /// first loop covers the bottom and top rows and the second the left and right columns, so
        /// corners are reported twice. E.g. Left 0, Right 20, Bottom 0, Top 10, grid 10 gives six
        /// calls from the first loop and four from the second.
        /// </summary>
        private void Process(TRect rect, int value, Point offset)
        {
            // Anneal rectangle annealed to grid around it - account for all objects snapping to grid
            rect = rect.MoveBy(offset.X, offset.Y)
                .ShrinkToGrid(gridSize); // Closed intervals
            for (int i = rect.Left; i <= rect.Right; i += gridSize)
            {
                Action(i, rect.Bottom, value);
                Action(i, rect.Top, value); 
            }

            for (int i = rect.Bottom; i <= rect.Top; i += gridSize)
            {
                Action(rect.Left, i, value); 
                Action(rect.Right, i, value); 
            }
        }
    }
}
