/*
 * Drags or places one vertex of a wire, shaping it by the global line placement mode held in the
 * wirer manager. When the last vertex is edited, the wire keeps an extra slot past its vertex
 * count that follows the cursor, and the edited vertex becomes the bend point between the previous
 * vertex and that slot. When the goal is reached in auto mode, the last segment is routed, either
 * through a routing command manager created on first use or through the older auto wirer. Finish
 * stores and Cancel reverts that manager's changes. The placement mode is saved into the JSON
 * creation data and restored from it, and InitHandlers binds the mode-switch and dialog commands.
 */
using System.Collections.Generic;
using Vf;
using rt_basic;
using Rt_Schematic;
using SCHDocument;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Router;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using SCHInterfaces;
using Interfaces_SCHUndoRedo;
using Interfaces_SCHCommandManager;
using Interfaces_SCHEngineInternal;
using Melnotro.Sch.Interfaces.Compilation;

#pragma warning disable 108

namespace Melnotro.Sch.Core.Interactive
    {
    public class GraphicallyEditWirePointCmd : GraphicallyEditPolygonPointCmd
        {
        /// <summary>
        /// JSON key under which the placement mode is stored as an int.
        /// </summary>
        private const string LinePlaceMode = "LinePlaceMode";
        /// <summary>
        /// Stays null until the first AutoRoute call, then is reused for the rest of this command.
        /// While it is null, Cancel and Finish skip it.
        /// </summary>
        CommandManagerWithRouting cmdManager;

        public GraphicallyEditWirePointCmd(ISCH_GraphicalViewInterface schView, IGraphicalObject handleToObject, int index)
            : base(schView, handleToObject, index)
            {
            }

        public GraphicallyEditWirePointCmd(ISCH_GraphicalViewInterface schView)
            : base(schView)
            {
            }

        protected override void AddCreationParams(Newtonsoft.Json.Linq.JObject dataObject)
            {
            base.AddCreationParams(dataObject);
            TLinePlaceMode placementMode = IoCProvider.Resolve<IWirerManager>().GetState_PlacementMode();
            // Stored so that a command rebuilt from this data, through SetStateFromObject, returns
            // to the same mode.
            dataObject.Add(LinePlaceMode, (int)placementMode);
            }

        public override bool SetStateFromObject(Newtonsoft.Json.Linq.JObject dataObject)
            {
            if (!base.SetStateFromObject(dataObject))
                return false;

            TLinePlaceMode placementMode = (TLinePlaceMode)(dataObject[LinePlaceMode].ToObject<int>());
            var wirerManager = IoCProvider.Resolve<IWirerManager>();
            // The global mode and the status bar are touched only when the restored mode differs
            // from the current one.
            if (placementMode != wirerManager.GetState_PlacementMode())
                {
                wirerManager.SetState_PlacementMode(placementMode);
                UpdateStatusForWireMode(placementMode);
                }
            return true;
            }

        public override void Init()
            {
            base.Init();
            var placementMode = IoCProvider.Resolve<IWirerManager>().GetState_PlacementMode();
            // Keeps the wire's auto-wire flag in step with the global mode from the start of the
            // edit.
            if (ObjectHandle is IWire wire)
                wire.SetState_AutoWire(placementMode == TLinePlaceMode.ePLMdAuto);

            UpdateStatusForWireMode(placementMode);
            }

        /// <summary>
        /// Indexed by the integer value of TLinePlaceMode in UpdateStatusForWireMode, so the
        /// entries must keep the enum's order.
        /// </summary>
        static readonly string[] ModeName = new string[] {
            "Any Angle",
            "90 Degree start",
            "90 Degree end",
            "45 Degree start",
            "45 Degree end",
            "",
            "",
            "Auto Wire"
            };

        void UpdateStatusForWireMode(TLinePlaceMode placementMode)
            {
            var status = "Shift + Space to change mode : " + ModeName[(int)placementMode];
            // The Tab hint is added only in auto mode and only when PauseInteractiveProcesses
            // returns false. The text goes into status bar slot 2.
            if (placementMode == TLinePlaceMode.ePLMdAuto && !PauseInteractiveProcesses())
                status += "      (Tab for Options)";
            DXP.Utils.StatusBarSetState(2, status);
            }

        protected override TLocation ProcessSpecialKeys(TLocation point)
            {
            // The point is returned unchanged, so no key adjusts the cursor location here.
            return point;
            }

        protected override void TransformObject(TLocation location)
            {
            IWire wire = ObjectHandle as IWire;
            if (wire == null)
                return;

            // Applies when the edited vertex is the last one and not the first. Slot PointIndex+1
            // takes the cursor, and vertex PointIndex is placed as the bend between the previous
            // vertex and the cursor.
            if (PointIndex != 1 && wire.GetState_VerticesCount() == PointIndex)
                {
                wire.SetState_Vertex(PointIndex + 1, location);

                var prevPoint = wire.GetState_Vertex(PointIndex - 1);
                var point = location;
                var nextPoint = wire.GetState_Vertex(PointIndex + 1);

                // A bend is computed only when the previous vertex and the cursor differ. Modes
                // not listed, such as any-angle and auto, fall through and leave the vertex at the
                // cursor.
                if (prevPoint.X != nextPoint.X || prevPoint.Y != nextPoint.Y)
                    {
                    switch (IoCProvider.Resolve<IWirerManager>().GetState_PlacementMode())
                        {
                        case TLinePlaceMode.ePLMd90Start:
                            GeometryUtils.BreakPntForLine90Start(prevPoint, nextPoint, ref point);
                            break;
                        case TLinePlaceMode.ePLMd90End:
                            GeometryUtils.BreakPntForLine90End(prevPoint, nextPoint, ref point);
                            break;
                        case TLinePlaceMode.ePLMd45Start:
                            GeometryUtils.BreakPntForLine45Start(prevPoint, nextPoint, ref point);
                            break;
                        case TLinePlaceMode.ePLMd45End:
                            GeometryUtils.BreakPntForLine45End(prevPoint, nextPoint, ref point);
                            break;
                        }
                    }

                // If the bend lands on the previous vertex, the vertex moves to the cursor so that
                // no zero-length segment is left at that vertex.
                if (point.X == prevPoint.X && point.Y == prevPoint.Y)
                    point = nextPoint;

                wire.SetState_Vertex(PointIndex, point);

                // With Alt held, the cursor slot is pulled back onto the bend vertex.
                if (AltDown)
                    wire.SetState_Vertex(PointIndex + 1, wire.GetState_Vertex(PointIndex));
                }
            else
                {
                wire.SetState_Vertex(PointIndex, location);
                }
            // Recorded for the base command's later use.
            LastLocation = location;
            }

        protected override void GetHotSpotsOfInterest(IHotSpotArray hotSpotArray)
            {
            IWire wire = ObjectHandle as IWire;
            if (wire == null)
                return;

            hotSpotArray.Reset();
            // Mirrors the branch in TransformObject. The hot spot is the edited vertex, unless the
            // last vertex is being edited without Alt, in which case it is the trailing cursor
            // slot.
            if (AltDown || PointIndex == 1 || wire.GetState_VerticesCount() != PointIndex)
                {
                hotSpotArray.AddSingleLocation(wire.GetState_Vertex(PointIndex));
                }
            else
                {
                hotSpotArray.AddSingleLocation(wire.GetState_Vertex(PointIndex + 1));
                }
            }

        private bool IsAutoPlacementMode()
            {
            return IoCProvider.Resolve<IWirerManager>().GetState_PlacementMode() == TLinePlaceMode.ePLMdAuto;
            }

        protected override void OnGoalAchieved()
            {
            base.OnGoalAchieved();

            // Nothing is routed for a non-wire or for a wire with a single vertex.
            if (!(ObjectHandle is IWire newWire))
                return;

            if (newWire.GetState_VerticesCount() == 1)
                return;

            // Routing runs only in auto mode. A false result from either routing path resets the
            // goal, so placement continues.
            if (ObjectHandle is ISch_Wire wire)
                {
                if (IsAutoPlacementMode())
                    {
                    if (RouterUtils.NewRouterEnabled())
                        {
                        if (!AutoRoute(newWire))
                            SetGoalAchieved(false);
                        }
                    else
                        {
                        if (!AutoRouteOld(wire))
                            SetGoalAchieved(false);
                        }
                    }
                }
            }

        /// <summary>
        /// Routes between vertex PointIndex-1 and vertex PointIndex. When PointIndex &gt; 2, it
        /// also passes the vertex before those. The returned points are then written into the wire
        /// ending at the new last vertex.
        /// </summary>
        private bool AutoRoute(IWire wire)
            {
            if (cmdManager == null)
                {
                cmdManager = IoCProvider.Resolve<ISchDynamicCompilatorExt>().CreateCommandManager(null, SchDocument.GetState_DocumentName(), true) as CommandManagerWithRouting;
                // One routing transaction is opened when the manager is created. It is closed by
                // StoreChanges in Finish or by RevertChanges in Cancel.
                cmdManager.BeginTransaction(TSchCommandType.eSchCommandTypeRouting);
                }

            var p1 = wire.GetState_Vertex(PointIndex - 1);
            var p2 = wire.GetState_Vertex(PointIndex);

            List<Design.Point> points;
            //get the results from the previous wire, if exits and perform the routing
            if (PointIndex > 2)
                {
                var p3 = wire.GetState_Vertex(PointIndex - 2);
                points = cmdManager.CreateRouteConnection(p1, p2, wire.GetState_ObjectId(), p3);
                }
            else
                {
                points = cmdManager.CreateRouteConnection(p1, p2, wire.GetState_ObjectId());
                }

            // The route replaces vertices from PointIndex-1 onward. For example, with PointIndex 3
            // and 4 route points, the count becomes 5 and the points fill vertices 2 to 5.
            var vertexCount = PointIndex + points.Count - 2;
            wire.SetState_VerticesCount(vertexCount);
            wire.SynchronizeLocationCountToInner();

            // Writing from the end means the last route point lands on vertex vertexCount and the
            // first lands on vertex PointIndex-1.
            for (int i = 0; i < points.Count; i++)
                {
                var location = points[points.Count - 1 - i].ToLocation();
                wire.SetState_Vertex(vertexCount - i, location);
                }

            MergeCollinearSegments(wire);

            // add last one, which should always be based on the cursor position
            vertexCount = wire.GetState_VerticesCount();
            // Fills the slot past the last vertex with that vertex, then resets the count so that
            // the slot stays outside it.
            wire.SetState_Vertex(vertexCount + 1, wire.GetState_Vertex(vertexCount));
            wire.SetState_VerticesCount(vertexCount);

            return true;
            }

        /// <summary>
        /// Hands the segment's coordinates to the wirer manager. On success, it copies the new last
        /// vertex into the slot after it so the trailing cursor vertex exists again.
        /// </summary>
        private bool AutoRouteOld(ISch_Wire wire)
            {
            var p1 = wire.GetState_Vertex(PointIndex - 1);
            var p2 = wire.GetState_Vertex(PointIndex);

            if (IoCProvider.Resolve<IWirerManager>().AutoWirerExecute(wire, p1.X, p1.Y, p2.X, p2.Y))
                {
                //need to add the cursor position to the end again
                var vertexCount = wire.GetState_VerticesCount();
                var loc = wire.GetState_Vertex(vertexCount);
                wire.SetState_Vertex(vertexCount + 1, loc);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Compacts the vertices in place in one pass. previous is the last kept vertex, next is
        /// the candidate and record is the one after it. A candidate is kept only when the three
        /// points are not collinear. For (0,0),(5,0),(10,0),(10,5), the result is
        /// (0,0),(10,0),(10,5). Vertex 1 and the final vertex are always kept, coincident vertices
        /// are dropped, and wires with fewer than 3 vertices are left unchanged.
        /// </summary>
        private void MergeCollinearSegments(IWire wire)
            {
            var count = wire.GetState_VerticesCount();
            if (count < 3)
                {
                return;
                }

            TLocation previous = wire.GetState_Vertex(1);
            TLocation next = wire.GetState_Vertex(2);
            TLocation record = next;

            int pos = 1;
            for (int i = 3; i <= count; i++)
                {
                record = wire.GetState_Vertex(i);
                if (!GeometryExtensions.AreCollinear(previous, next, record))
                    {
                    wire.SetState_Vertex(++pos, next);
                    previous = next;
                    }
                next = record;
                }
            // add last one, which should always be based on the cursor position
            wire.SetState_Vertex(++pos, record);
            wire.SetState_VerticesCount(pos);
            wire.SynchronizeLocationCountToInner();
            }

        public override void Cancel()
            {
            // Undoes any routing done through cmdManager before the base cancel runs.
            cmdManager?.RevertChanges();
            base.Cancel();
            }

        public override void Finish()
            {
            // Commits any routing done through cmdManager before the base finish runs.
            cmdManager?.StoreChanges();
            base.Finish();
            }

        protected override void Handle_EditWithDialog()
            {
            // In auto mode, the auto wirer options are shown and the cursor is refreshed in place
            // of the base dialog.
            if (IsAutoPlacementMode())
                {
                IoCProvider.Resolve<IWirerManager>().AutoWirerOptions();
                UpdateCursorFromObject();
                return;
                }

            base.Handle_EditWithDialog();
            }

        private void Handle_ChangeLineMode()
            {
            ChangeLineMode(changeModeGroup: false);
            }

        void Handle_ChangeLineModeGroup()
            {
            ChangeLineMode(changeModeGroup: true);
            }

        protected override void ApplyToObject()
            {
            //in the placement case, need to protect the state of the wire.
            if (!ObjectIsBeingPlaced())
                {
                var wire = ObjectHandle as IPolygon;
                var saveWire = SaveObject as IPolygon;
                if (saveWire != null && wire != null)
                    {
                    if (wire.GetState_VerticesCount() == PointIndex && PointIndex > 1 && !AltDown)   //using alt to create new wire
                        {
                        if (!GeometryUtils.LocationsEqual(wire.GetState_Vertex(PointIndex), wire.GetState_Vertex(PointIndex + 1)))
                            wire.SetState_VerticesCount(wire.GetState_VerticesCount() + 1);

                        base.ApplyToObject();

                        //if the new vertex isn't there, remove it.
                        var count = saveWire.GetState_VerticesCount();
                        if (!GeometryUtils.LocationsEqual(wire.GetState_Vertex(PointIndex), wire.GetState_Vertex(PointIndex + 1)))
                            {
                            wire.SetState_VerticesCount(wire.GetState_VerticesCount() - 1);
                            saveWire.SetState_VerticesCount(count - 1);
                            }
                        else
                            saveWire.SetState_Vertex(count + 1, saveWire.GetState_Vertex(count));

                        return;
                        }
                    }
                }

            base.ApplyToObject();
            }

        /// <summary>
        /// Clears the auto flag before toggling and sets it again from the new mode. It then
        /// replays a mouse move at LastCursorLocation so the preview is redrawn in the new mode.
        /// </summary>
        private void ChangeLineMode(bool changeModeGroup)
            {
            var wire = ObjectHandle as IWire;
            if (wire != null)
                {
                wire.SetState_AutoWire(false);
                var wirerMgr = IoCProvider.Resolve<IWirerManager>();
                if (changeModeGroup)
                    wirerMgr.ToggleToNextModeGroup();
                else
                    wirerMgr.ToggleToNextMode();

                var placementMode = wirerMgr.GetState_PlacementMode();
                wire.SetState_AutoWire(placementMode == TLinePlaceMode.ePLMdAuto);
                UpdateStatusForWireMode(placementMode);

                OnMouseMove(LastCursorLocation);
                }
            }

        protected override void InitHandlers()
            {
            // The base handlers are registered first, then these command strings are bound to this
            // class's handlers.
            base.InitHandlers();
            AddHandler("@PLSCH:InteractiveChangeLineMode", Handle_ChangeLineMode);
            AddHandler("@PLSCH:InteractiveChangeLineModeGroup", Handle_ChangeLineModeGroup);
            AddHandler("@PLSCH:InteractiveEditWithDialog", DecideEditWithDialogOrPause);
            }

        /// <summary>
        /// If on Auto_Wire mode or there is no running custom process, shows the properties dialog, otherwise, pauses the running process.
        /// </summary>
        void DecideEditWithDialogOrPause()
            {
            if (IsAutoPlacementMode() || !PauseInteractiveProcesses())
                {
                Handle_EditWithDialog();
                return;
                }
            // Reached only outside auto mode and when PauseInteractiveProcesses returns true.
            SchView.CmdRunner().PauseRunningProcess();
            }
        }
    }
