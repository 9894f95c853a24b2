using System;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Math;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Xunit;

namespace SysDesign.Tests
{
    public class DrawingGeometryTests
    {
        // Arc editing: an angle at an axis extreme inside a short arc (here 0 rad between -0.1 and 0.1) lies on the arc.
        [Fact]
        public void IsAngleBetween_AngleAtAnAxisExtremeInsideTheArc_IsInside()
        {
            Assert.True(0.0.IsAngleBetween(-0.1, 0.1));
            Assert.True((Math.PI / 2).IsAngleBetween(Math.PI / 2 - 0.2, Math.PI / 2 + 0.2));
            Assert.False(0.3.IsAngleBetween(-0.1, 0.1));
        }

        // Region edge editing: a line through the circle's centre meets the circle at the two ends of a diameter.
        [Fact]
        public void CircleAndLineIntersection_LineThroughTheCentre_GivesBothEndsOfTheDiameter()
        {
            var points = ArcGeometryHelper.GetCircleAndLineIntersectionPoints(new Point(0, 0), 5, new Point(-10, 0), new Vector(1, 0));

            Assert.Equal(2, points.Length);
            var xs = points.Select(p => Math.Round(p.X, 6)).OrderBy(x => x).ToArray();
            Assert.Equal(new[] { -5.0, 5.0 }, xs);
            Assert.All(points, p => Assert.Equal(0, p.Y, 6));
        }

        // Drawing tool rollback: an item added and deleted in one gesture leaves nothing to re-add.
        [Fact]
        public void DrawingToolWatcher_ItemAddedThenRemovedInOneGesture_LeavesNoAction()
        {
            var watcher = new DrawingToolWatcher();
            var parent = new LineDocumentItem(1);
            var existing = new LineDocumentItem(2);
            var created = new LineDocumentItem(3);

            watcher.RegisterAdd(created, parent);
            watcher.RegisterRemove(created, parent);
            watcher.RegisterRemove(existing, parent);

            var action = Assert.Single(watcher.Actions);
            Assert.Same(existing, action.Item);
            Assert.Equal(DrawingToolActionType.Remove, action.ActionType);
        }

        // Drawing tool result: an item the gesture deletes through the builder is reported as removed.
        [Fact]
        public void DrawingToolResult_ItemDeletedThroughTheBuilder_IsReportedAsRemoved()
        {
            var page = new DrawingDocumentPage(1);
            var line = new LineDocumentItem(2);
            page.Add(line);
            var builder = new DrawingToolsBuilder(page);

            builder.DeleteItem(line);

            Assert.Same(line, Assert.Single(new DrawingToolResult(builder).RemovedItems));
        }

        // Selecting a connection: the connection renderer hit-tests its segment with LineHitTest and the
        // selection thickness; a click just beside a steep segment, within the tolerance, selects it.
        [Fact]
        public void LineHitTest_SteepSegment_HitsPointBesideItWithinTolerance()
        {
            var hitTest = new LineHitTest(new Point(0, 0), new Point(3, 100), 2);

            Assert.True(hitTest.HitTest(new Point(2.5, 50)));
            Assert.False(hitTest.HitTest(new Point(6, 50)));
        }

        // Placing a callout: a callout attached to a line snap sits at the line's middle point; a
        // zero-length line gives its own point.
        [Fact]
        public void GetLineMiddlePoint_ZeroLengthLine_GivesThePoint()
        {
            var mathService = new MathService();

            Assert.Equal(new Point(10, 20), mathService.GetLineMiddlePoint(new Point(10, 20), new Point(10, 20)));
            Assert.Equal(new Point(10, 25), mathService.GetLineMiddlePoint(new Point(10, 20), new Point(10, 30)));
        }

        private sealed class Block : LineDocumentItem
        {
            public Block(int id, Point start, Point end, params CollisionRule[] rules) : base(id)
            {
                StartPoint = start;
                EndPoint = end;
                RegisterBehaviour(new ColliderBehaviour(rules.Concat(new[] { new CollisionRuleContainerBounds() }).ToArray()));
            }
        }

        // Collision check with a rule switched off: the overlap that rule hides is found, also when
        // the cache was just built with every rule on.
        [Fact]
        public void CollisionService_RuleSwitchedOffAfterACachedQuery_FindsTheOverlapItHides()
        {
            var page = new DrawingDocumentPage(1);
            var block = new Block(2, new Point(0, 0), new Point(10, 10));
            page.Add(block);
            page.Add(new Block(3, new Point(5, 5), new Point(15, 15), new CollisionRuleIgnoreTypePredicate<Block, Block>("IgnoreBlocks", (a, b) => true)));
            ICollisionService service = new CollisionService();
            service.InvalidateCollisions();

            Assert.False(service.HasCollisions(block));
            Assert.True(service.HasCollisions(block, false, new[] { "IgnoreBlocks" }));
        }

        // Routing a connection: a cell walkable only horizontally (here the goal) is entered from
        // the side, never by a vertical step from the row above it.
        [Fact]
        public void JumpPointSearch_GoalWalkableOnlyHorizontally_IsEnteredFromTheSide()
        {
            var search = new JumpPointSearch();
            search.Field.Create(4, 2);
            search.Field.SetNode(0, 1, false, false);
            search.Field.SetNode(1, 1, false, false);
            search.Field.SetNode(2, 1, true, false);

            var route = search.StartSearch(2, 1, 0, 0).Select(p => (p.X, p.Y));

            Assert.Equal(new[] { (0, 0), (3, 0), (3, 1), (2, 1) }, route);
        }
    }
}
