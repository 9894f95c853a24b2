/*
 * Pushes edits made on schematic model objects back into their graphical owners in the data model,
 * and brackets each batch with robot messages. UpdateDataModel visits each changed, non-deleted
 * object, and the Visit overloads copy mirroring, rotation, location and shape onto the owner.
 * GetOwner records every touched owner in the shared owners set, and sends a begin message the
 * first time it sees each one. RobotsEndModify or RobotsCancelModify then sends the matching end
 * or cancel message to every recorded owner and empties the set, so each batch should finish with
 * one of them. RevertDataModel writes original objects back or removes data that an edit added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.RouteCalc.DS;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Extensions;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using Consts = Rt_Schematic.Consts;
using GeometryUtils = Melnotro.Sch.DataModel.EngineObjects.Utils.GeometryUtils;
using TLocation = rt_basic.TLocation;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class SchDataModelUpdater : ISchObjectVisitor
    {
        /// <summary>
        /// Message codes sent through the robot manager: begin goes out once per owner, end or
        /// cancel closes the batch, and clear is sent just before an owner is destroyed.
        /// </summary>
        const ushort BeginModifyMessage = 2;
        const ushort EndModifyMessage = 3;
        const ushort CancelModifyMessage = 5;
        const ushort ClearMessage = 7;

        /// <summary>
        /// Owners touched since the last end or cancel. Membership decides whether a begin message
        /// has already been sent; RemoveSchData takes removed owners out so they get no end
        /// message.
        /// </summary>
        readonly HashSet<IGraphicalObject> owners = new HashSet<IGraphicalObject>();
        readonly IRobotManager robotManager;

        /// <summary>
        /// Set to <see langword="true"/> to process schematic EditAPI robot messages in addition to core updates.
        /// This is <see langword="true"/> by default.
        /// </summary>
        public bool EnableRobots { get; set; }

        public SchDataModelUpdater()
        {
            EnableRobots = true;
            // May resolve to null; robot messages are then skipped.
            robotManager = IoCProvider.ResolveOptional<IRobotManager>();
        }

        /// <summary>
        /// Return the object that represents the graphicalObject and invalidates it.
        /// </summary>
        public IGraphicalObject GetOwner(ISchDataGraphicalObject graphicalObject)
        {
            // Returns null when the data has no owner or its owner is not a graphical object;
            // nothing is recorded or sent in that case.
            if (!(graphicalObject.GetOwner() is IGraphicalObject owner))
            {
                return null;
            }

            // Begin is sent only on the first touch per batch; later calls for the same owner skip
            // this and just invalidate it again.
            if (!owners.Contains(owner))
            {
                owners.Add(owner);
                if (EnableRobots)
                {
                    robotManager?.SendMessage(owner, Consts.c_BroadCast, BeginModifyMessage, Consts.c_NoEventData);
                }
            }

            owner.GraphicallyInvalidate();

            return owner;
        }

        public void RevertDataModel(ModelEditHandler editHandler)
        {
            // For updated objects: if the edit gave the object data it did not have originally,
            // that data is removed; if the original had data, the original is visited to write its
            // state back. Added objects that have data are removed, and all other changes are
            // ignored.
            foreach (var chg in editHandler.GetChanges())
            {
                if (chg.IsUpdated)
                {
                    if (!chg.OrgObject.HasSchDataModel() && chg.NewObject.HasSchDataModel())
                    {
                        RemoveSchData(chg.NewObject);
                    }
                    else if (chg.OrgObject.HasSchDataModel())
                    {
                        chg.OrgObject.Accept(this);
                    }
                }
                else if (chg.IsAdded && chg.NewObject.HasSchDataModel())
                {
                    RemoveSchData(chg.NewObject);
                }
            }
        }

        void RemoveSchData(SchematicObject obj)
        {
            // The owner is unregistered and dropped from owners before the clear message and
            // destroy, so a later end or cancel message never reaches it.
            if (obj.SchData.GetOwner() is IGraphicalObject owner)
            {
                owner.GetDocument()?.I_UnRegisterFromDocument(owner);
                owners.Remove(owner);

                if (EnableRobots)
                {
                    robotManager?.SendMessage(owner, Consts.c_BroadCast, ClearMessage, Consts.c_NoEventData);
                }
                owner.DestroyObject();
            }
            // The data link is set to null whether or not a graphical owner was found.
            obj.SetSchData(null);
        }

        public void UpdateDataModel(ModelEditHandler editHandler)
        {
            // Deleted changes are filtered out and objects without data are skipped. After the
            // visit, owners holding virtual parameters reposition them to match the updated owner.
            foreach (var chg in editHandler.GetChanges(chg => !chg.IsDeleted))
            {
                var obj = chg.NewObject;
                if (obj != null && obj.HasSchDataModel())
                {
                    obj.Accept(this);

                    if (obj.SchData.GetOwner() is ISchVirtualParametersContainer owner)
                    {
                        owner.RePositionVirtualParameters();
                    }
                }
            }
        }

        public void RobotsEndModify()
        {
            // With no owners touched there is nothing to close, and ClearInternal is skipped as
            // well.
            if (owners.Count == 0)
            {
                return;
            }

            if (EnableRobots)
            {
                foreach (var owner in owners)
                {
                    robotManager?.SendMessage(owner, Consts.c_BroadCast, EndModifyMessage, Consts.c_NoEventData);
                }
            }
            // Runs even with robots off, so owners are still finalized and forgotten either way.
            ClearInternal();
        }

        public void RobotsCancelModify()
        {
            if (owners.Count == 0)
            {
                return;
            }

            if (EnableRobots)
            {
                foreach (var owner in owners)
                {
                    robotManager?.SendMessage(owner, Consts.c_BroadCast, CancelModifyMessage, Consts.c_NoEventData);
                }
            }
            ClearInternal();
        }

        void ClearInternal()
        {
            foreach (var go in owners)
            {
                // Each owner is passed through SetState_xSizeySize and invalidated once more
                // before the set is emptied for the next batch.
                go.SetState_xSizeySize();
                go.GraphicallyInvalidate();
            }
            owners.Clear();
        }

        #region ISchematicVisitor
        public void Visit(Blanket blanket)
        {
            var graphicalObject = blanket.SchData;
            var polygon = GetOwner(graphicalObject) as IPolygon;
            var sections = blanket.GetSections();
            // The polygon takes one vertex per section, so its vertex count grows or shrinks to
            // match the sections. Example: 5 vertices and 3 sections
            // gives 3.
            int num = sections.Count;
            polygon.SetState_VerticesCount(num);
            polygon.SynchronizeLocationCountToInner();
            for (int i = 0; i < num; i++)
            {
                var tlocation = sections[i].GetPoint1().ToLocation();
                // Vertex indices are 1-based: section i supplies vertex i + 1 from the section's
                // first point.
                polygon.SetState_Vertex(i + 1, tlocation);
            }
        }

        public void Visit(Bus bus)
        {
            VisitConnection(bus);
        }

        public void Visit(BusEmpty busEmpty)
        {
            // Empty variants are cast to their full type and handled the same way.
            Visit((Bus)busEmpty);
        }

        public void Visit(BusEntry busEntry)
        {
            var graphicalObject = busEntry.SchData;
            VisitPartBase(busEntry, graphicalObject);
            var owner = GetOwner(graphicalObject) as IBusEntry;
            if (owner != null)
            {
                // The corner is taken from the model object after the base move, overwriting the
                // owner's corner.
                owner.SetState_Corner(busEntry.GetCornerLocation().ToLocation());
            }
        }

        public void Visit(CompileMask compileMask)
        {
            var schData = compileMask.SchData;
            var owner = GetOwner(schData);
            // UpdateOrientation applies the model's whole rotation and mirror to the owner and
            // then resets them on the model object. By contrast, Mirror and Rotate apply only the
            // difference from the orientation and mirror flag stored in the data.
            UpdateOrientation(compileMask, owner);
            VisitBase(compileMask, schData);
        }

        public void Visit(CrossSheetConnector crossSheet)
        {
            var graphicalObject = crossSheet.SchData;
            var owner = GetOwner(graphicalObject);
            // Mirror runs before Rotate, and both read the data's stored flag and orientation
            // before VisitPartBase moves the owner. Both pivot on the model object's location.
            Mirror(crossSheet, graphicalObject.GetIsMirrored(), owner);
            Rotate(crossSheet, graphicalObject.GetOrientation(), owner);
            VisitPartBase(crossSheet, graphicalObject);
        }

        public void Visit(DifferentialPair diffPair)
        {
            Visit((ParameterSet)diffPair);
        }

        public void Visit(HarnessConnector harnessConnector)
        {
            var datam = harnessConnector.SchData;
            var owner = GetOwner(datam);
            UpdateOrientation(harnessConnector, owner);
            VisitEntryContainer(harnessConnector, datam);
        }

        public void Visit(ManualJunction manualJunction)
        {
            var graphicalObject = manualJunction.SchData;
            var owner = GetOwner(graphicalObject);
            var location = manualJunction.Location;
            // Moved directly rather than through VisitBase, so the move happens even when the
            // location already matches.
            owner.MoveToXY(location.X, location.Y);
            owner.GraphicallyInvalidate();
        }

        public void Visit(Net net)
        {
            VisitConnection(net);
        }

        public void Visit(NetEmpty netEmpty)
        {
            Visit((Net)netEmpty);
        }

        public void Visit(NetLabel netLabel)
        {
            var graphicalObject = netLabel.SchData;
            var owner = GetOwner(graphicalObject);
            Mirror(netLabel, graphicalObject.GetIsMirrored(), owner);
            Rotate(netLabel, graphicalObject.GetOrientation(), owner);
            VisitBase(netLabel, graphicalObject);
        }

        public void Visit(NoErc noErc)
        {
            var graphicalObject = noErc.SchData;
            var owner = GetOwner(graphicalObject);
            Rotate(noErc, graphicalObject.GetOrientation(), owner);
            VisitDirective(noErc, graphicalObject);
        }

        public void Visit(ParameterSet parameterSet)
        {
            var graphicalObject = parameterSet.SchData;
            var owner = GetOwner(graphicalObject);
            Rotate(parameterSet, graphicalObject.GetOrientation(), owner);
            VisitDirective(parameterSet, graphicalObject);
        }

        public void Visit(Part part)
        {
            var graphicalObject = part.SchData;
            var owner = GetOwner(graphicalObject);
            Mirror(part, graphicalObject.GetIsMirrored(), owner);
            Rotate(part, graphicalObject.GetOrientation(), owner);
            VisitPartBase(part, graphicalObject);
            // Pins are synced after the part has been mirrored, rotated and moved, so each pin
            // only needs its orientation set and a final offset correction.
            ProcessPins(part.GetPins(false));
        }

        public void Visit(Port port)
        {
            var schData = port.SchData;
            var owner = GetOwner(schData);
            UpdateOrientation(port, owner);
            VisitPartBase(port, schData);
            UpdatePortLength(port, schData);
        }

        void UpdatePortLength(Port port, ISchDataPort schPort)
        {
            var p1 = port.GetPin1().Location;
            var p2 = port.GetPin2().Location;
            // Port width is the Manhattan distance between its two pins; for example, pins at
            // (0,0) and (30,10) give 40. The width is written only when it differs from the stored
            // value.
            int length = Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y);
            if (length != schPort.GetWidth())
            {
                schPort.SetWidth(length);
            }
        }

        public void Visit(PowerObject powerObject)
        {
            var graphicalObject = powerObject.SchData;
            var owner = GetOwner(graphicalObject);
            Mirror(powerObject, graphicalObject.GetIsMirrored(), owner);
            Rotate(powerObject, graphicalObject.GetOrientation(), owner);
            VisitPartBase(powerObject, graphicalObject);
        }

        public void Visit(Probe probe)
        {
            var graphicalObject = probe.SchData;
            var owner = GetOwner(graphicalObject);
            Rotate(probe, graphicalObject.GetOrientation(), owner);
            VisitDirective(probe, graphicalObject);
        }

        public void Visit(SheetSymbol sheetSymbol)
        {
            var datam = sheetSymbol.SchData;
            var owner = GetOwner(datam);
            UpdateOrientation(sheetSymbol, owner);
            VisitEntryContainer(sheetSymbol, datam);
        }

        public void Visit(SignalHarness signalHarness)
        {
            VisitConnection(signalHarness);
        }

        public void Visit(SignalHarnessEmpty signalHarnessEmpty)
        {
            Visit((SignalHarness)signalHarnessEmpty);
        }


        /// <summary>
        /// Fallback for types without special handling: it registers the owner, sending begin if
        /// needed, and lets the object apply its own changes to its data.
        /// </summary>
        public void Visit(SchematicDataObject schematicDataObject)
        {
            GetOwner(schematicDataObject.SchData);
            schematicDataObject.ApplyChangesToSchData();
        }

        public void Visit(BaseObject baseObject) => Visit((SchematicDataObject)baseObject);
        public void Visit(Polygon polygon) => Visit((SchematicDataObject)polygon);
        public void Visit(NoErcInactive noErcInactive) => Visit((SchematicDataObject)noErcInactive);
        public void Visit(BlanketCollapsed blanketCollapsed) => Visit((SchematicDataObject)blanketCollapsed);
        public void Visit(CompileMaskCollapsed compileMaskCollapsed) => Visit((SchematicDataObject)compileMaskCollapsed);

        #endregion

        #region Visitor Handlers

        void VisitEntryContainer(EntryContainer entryContainer, ISchDataRectangularEntryContainer schData)
        {
            VisitPartBase(entryContainer, schData);
        }

        void VisitPartBase(PartBase partBase, ISchDataGraphicalObject schData)
        {
            VisitBase(partBase, schData);
        }

        void ProcessPins(IEnumerable<Pin> pins)
        {
            foreach (var pin in pins)
            {
                var schPin = pin.SchData;
                schPin.SetOrientation(GeometryUtils.ToRotation(pin.Orientation));
                // The difference between the model pin location and the data pin's current
                // location is applied as a relative move.
                var offset = Point.Diff(pin.Location, SchematicUtils.GetPinLocation(schPin));
                schPin.MoveByXY(offset.X, offset.Y);
            }
        }

        void VisitConnection(Connection connection)
        {
            // Connections whose owner is not a wire are left untouched.
            var wire = GetOwner(connection.SchData) as IWire;
            if (wire == null)
            {
                return;
            }

            // WireOptimizer simplifies the path first. All vertices are then cleared and rewritten
            // with 1-based indices, and finally the wire's location is set to the connection's
            // location.
            var simplePath = new WireOptimizer(connection).GetSimplePath().ToList();
            wire.ClearAllVertices();
            wire.SetState_VerticesCount(simplePath.Count);
            for (int i = 0; i < simplePath.Count; i++)
            {
                var point = simplePath[i];
                var tlocation = point.ToLocation();
                wire.SetState_Vertex(i + 1, tlocation);
            }
            wire.SetState_Location(connection.Location.ToLocation());
            wire.GraphicallyInvalidate();
        }

        void VisitDirective(DirectiveObject directiveObject, ISchDataGraphicalObject schData)
        {
            VisitBase(directiveObject, schData);
        }

        void VisitBase(SchematicObject obj, ISchDataGraphicalObject schData)
        {
            // Null data means there is no owner to update.
            if (schData == null)
            {
                return;
            }
            var owner = GetOwner(schData);
            var p = obj.Location;
            // The owner is moved only when its data location differs from the model location, but
            // it is invalidated either way. Calling GetOwner again here does not resend begin.
            if (schData.GetLocation().ToPoint() != p)
            {
                owner.MoveToXY(p.X, p.Y);
            }
            owner.GraphicallyInvalidate();
        }

        void Rotate(SchematicObject obj, TRotationBy90 oldOrientation, IGraphicalObject graphicalObject)
        {
            // Equal orientations mean there is nothing to rotate. Otherwise the rotation from the
            // data's orientation to the model's, adjusted for the mirror flag, is applied about
            // the object's location.
            if (obj.Orientation == oldOrientation)
            {
                return;
            }

            var rotationTransformation = CommandUtils.RotationDifference(oldOrientation, obj.Orientation, obj.IsMirrored);
            RotateBasic(obj.Location, rotationTransformation, graphicalObject);
        }

        void Mirror(SchematicObject obj, bool isMirrored, IGraphicalObject graphicalObject)
        {
            if (obj.IsMirrored != isMirrored)
            {
                MirrorBasic(obj.Location, graphicalObject);
            }
        }

        void UpdateOrientation(SchematicObject obj, IGraphicalObject graphicalObject)
        {
            if (obj.Orientation != TRotationBy90.RotateBy90_eRotate0)
            {
                RotateBasic(obj.Location, obj.Orientation, graphicalObject);
                // Resetting the model to zero rotation and no mirror after applying them keeps a
                // later visit from applying the same transform twice.
                obj.Orientation = TRotationBy90.RotateBy90_eRotate0;
            }

            if (obj.IsMirrored)
            {
                MirrorBasic(obj.Location, graphicalObject);
                obj.IsMirrored = false;
            }
        }

        void RotateBasic(Point centerPoint, TRotationBy90 rotation, IGraphicalObject graphicalObject)
        {
            // The model point is copied into a TLocation because the owner's rotate and mirror
            // calls take that type.
            var tlocation = new TLocation { X = centerPoint.X, Y = centerPoint.Y };
            graphicalObject.RotateBy90(tlocation, rotation);
        }

        void MirrorBasic(Point axis, IGraphicalObject graphicalObject)
        {
            var tlocation = new TLocation { X = axis.X, Y = axis.Y };
            graphicalObject.Mirror(tlocation);
        }

        #endregion
    }
}
