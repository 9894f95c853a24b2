/*
 * Places an entry on a side of its owning container at a target point. Execute picks the owner
 * side closest to the point and positions the entry there. UpdateEntryLocation then snaps the
 * point to the document grid and turns it into a distance along that side, and the entry is
 * positioned again. Harness connector owners get a fixed side opposite their output.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Rt_Schematic;
using System;

namespace Melnotro.Sch.Core.Commands
{
    public class MoveBasicEntry : Command
    {
        private readonly Layer2Id entryId;
        /// <summary>
        /// dx and dy are used together as the entry's target point, not added to its current
        /// location.
        /// </summary>
        private readonly int dx;
        private readonly int dy;

        public MoveBasicEntry(Layer2Id entryId, int dx, int dy)
        {
            this.entryId = entryId;
            this.dx = dx;
            this.dy = dy;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            if (editHandler.GetObject(entryId) is BasicEntry entry)
            {
                var owner = entry.OwnerObject;
                // An entry without an owner has no side to attach to, so the command leaves it
                // unchanged.
                if (owner == null)
                {
                    return;
                }

                var pasteLocation = new Design.Point(dx, dy);

                // Pre calculate the proper Orientation of the object based on the closest side location.
                entry.Orientation = GetClosestSide(pasteLocation, owner);
                // This runs before the distance is recalculated, so the entry first sits on the
                // newly chosen side at its old distance from top.
                entry.SetLocationFromSideAndDistanceFromTop(owner);

                // Next, calculate the exact baseLocation (minimum end) of the Entry.
                UpdateEntryLocation(entry, pasteLocation, true, owner, true);
                entry.SetLocationFromSideAndDistanceFromTop(owner);
            }
        }

        /// <summary>
        /// keepSameSide false lets the side change and clamps the point one grid step inside the
        /// owner's corners. update false computes values without writing them. Execute passes true
        /// for both, so the side stays as chosen and no clamping happens. Nothing is done unless
        /// the entry's data has an ISch_Document owner.
        /// </summary>
        private void UpdateEntryLocation(BasicEntry entry, Design.Point location, bool keepSameSide,
            EntryContainer owner, bool update) {
            if ((entry.SchData.GetDocumentOwner() is ISch_Document document)) {
                var side = entry.Orientation;
                // gridSize, looked up per unit system, is used only for corner clamping; snapping
                // uses the document's snap grid size.
                var gridSize = Consts.cDefaultSheetEntryGridSize[document.GetState_UnitSystem()];
                var snapGridSize = document.GetState_SnapGridSize();

                location = Utils.GeomUtils.SnapToGrid(location, snapGridSize);

                if (!keepSameSide && update) {
                    entry.Orientation = GetClosestSide(location, owner);
                }
                else if (!keepSameSide) {
                    side = GetClosestSide(location, owner);
                }

                if (update && (entry.Orientation == TLeftRightSide.cLeftSide ||
                               entry.Orientation == TLeftRightSide.cRightSide) ||
                    !update && (side == TLeftRightSide.cLeftSide || side == TLeftRightSide.cRightSide)) {
                    // The entry is either on left or right side of the sheetsymbol
                    // so the new distanceFromTop is dependent on the y axes

                    var y = location.Y;

                    if (!keepSameSide) {
                        y = Math.Min(y, owner.Location.Y - gridSize);
                        y = Math.Max(y, owner.Location.Y - owner.SchData.GetYSize() + gridSize);
                    }

                    // Y grows upward here, since the owner's bottom is Location.Y minus its
                    // height. For example, with owner Y 100 and snapped y 70, the distance from
                    // top is 30.
                    var newDistanceFromTop = owner.Location.Y - y;
                    if (update) {
                        entry.DistanceFromTop = newDistanceFromTop;
                    }
                }
                else {
                    // The entry is either on the top or bottom side of the sheetsymbol
                    // so the new distanceFromTop is dependent on the x axes

                    var x = location.X;

                    if (!keepSameSide) {
                        x = Math.Max(x, owner.Location.X + gridSize);
                        x = Math.Min(x, owner.Location.X + owner.SchData.GetXSize() - gridSize);
                    }

                    // For top and bottom sides the distance is measured from the owner's left
                    // edge: owner X 40 and x 90 give 50.
                    var newDistanceFromTop = x - owner.Location.X;
                    if (update) {
                        entry.DistanceFromTop = newDistanceFromTop;
                    }
                }

                if (!keepSameSide) {
                    if (entry.DistanceFromTop < 0) {
                        entry.DistanceFromTop = 0;
                    }

                    if (update) {
                        entry.SetLocationFromSideAndDistanceFromTop(owner);
                    }
                }
            }
        }

        /// <summary>
        /// Harness connectors return the side opposite their output's orientation; other owners
        /// return the edge nearest the point. The edge index (0 left, 1 right, 2 top, 3 bottom) is
        /// cast straight to TLeftRightSide, so the code relies on the enum's values following that
        /// order.
        /// </summary>
        private TLeftRightSide GetClosestSide(Design.Point location, EntryContainer owner) {
            if (owner is Design.HarnessConnector harnessConnector) {
                var opositeSide = harnessConnector.GetHarnessConnectorOutput().Orientation;

                switch (opositeSide) {
                    case TLeftRightSide.cLeftSide: return TLeftRightSide.cRightSide;
                    case TLeftRightSide.cRightSide: return TLeftRightSide.cLeftSide;
                    case TLeftRightSide.cTopSide: return TLeftRightSide.cBottomSide;
                    case TLeftRightSide.cBottomSide: return TLeftRightSide.cTopSide;
                    default: return TLeftRightSide.cLeftSide;
                }
            }

            var bounds = new rt_basic.TRect {
                Left = owner.Location.X,
                Right = owner.Location.X + owner.SchData.GetXSize(),
                Top = owner.Location.Y,
                Bottom = owner.Location.Y - owner.SchData.GetYSize()
            };

            var distFromSides = new int[4] {
                Math.Abs(location.X - bounds.Left),
                Math.Abs(location.X - bounds.Right),
                Math.Abs(location.Y - bounds.Top),
                Math.Abs(location.Y - bounds.Bottom)
            };

            // Find the closest side
            var foundSide = 0;
            // The strict comparison keeps the earlier edge on ties. Example: an owner at (0,100),
            // 200 wide and 100 high, with point (5,50), gives distances 5, 195, 50 and 50, so the
            // left side wins.
            for (var i = 1; i < 4; i++) {
                if (distFromSides[i] < distFromSides[foundSide]) {
                    foundSide = i;
                }
            }

            return ((TLeftRightSide) foundSide);
        }
    }
}
