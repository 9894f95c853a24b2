/*
 * Command manager that edits engine graphical objects directly. SetObjects takes each data object
 * whose owner is a graphical object and keeps that owner with a replicated copy. It also notifies
 * the robot manager when robots are enabled and invalidates the object's graphics. Move, Rotate,
 * Mirror and AlignToGrid then act on those originals, so SetObjects must run first. RevertChanges
 * restores each original from its copy, while StoreChanges keeps the edits. Both send a robot
 * message when enabled, empty the lists and end the transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Model;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.Core.Editor
{
    public class EngineObjectsCommandManager : BaseCommandManager
    {
        private readonly IRobotManager robotManager;
        /// <summary>
        /// Parallel to savedObjects: index i of that list holds the copy of originalObjects[i], and
        /// RevertChanges relies on this pairing.
        /// </summary>
        private List<IGraphicalObject> originalObjects;
        private List<IGraphicalObject> savedObjects;
        /// <summary>
        /// True from construction until EnableRobots turns it off.
        /// </summary>
        private bool robotsEnabled;

        public EngineObjectsCommandManager()
        {
            // Optional resolve; robot messages are skipped when no manager is registered.
            this.robotManager = IoCProvider.ResolveOptional<IRobotManager>();
            robotsEnabled = true;
        }
        
        public override void SetObjects(IReadOnlyList<ISchDataObject> dataObjects)
        {
            base.SetObjects(dataObjects);
            
            var obj = this.GetObjects();
            // Capacity comes from the data-object count, but objects whose owner is not graphical
            // are skipped, so the lists can end up shorter.
            this.originalObjects = new List<IGraphicalObject>(obj.Count);
            this.savedObjects = new List<IGraphicalObject>(obj.Count);
            foreach (var ob in this.GetObjects())
            {
                if (ob.GetOwner() is IGraphicalObject obj2)
                {
                    this.originalObjects.Add(obj2);
                    this.savedObjects.Add(obj2.I_Replicate_SetOriginal() as IGraphicalObject);
                    // The message code differs by phase: 2 when objects are taken here, 3 on store
                    // and 5 on revert.
                    if (this.robotsEnabled)
                        this.robotManager?.SendMessage(obj2, Consts.c_BroadCast, (ushort) 2, Consts.c_NoEventData);
                    obj2.GraphicallyInvalidate();
                }
            }
        }

        public override void ForwardChanges(IGraphicalObject argObject)
        {
            // Copies the same argObject state onto every original in the target set.
            foreach (var original in this.originalObjects)
            {
                argObject.I_CopyTo_KeepOriginal(original);
            }
        }

        public override void UpdateSchData()
        {
        }

        public override void EnableRobots(bool argEnable)
        {
            this.robotsEnabled = argEnable;
        }

        public override void UpdatePinsAndReroute()
        {
        }

        public override void Move(int argDx, int argDy)
        {
            foreach (var original in this.originalObjects)
                original.MoveByXY(argDx, argDy);
        }

        public override void Rotate(rt_basic.TLocation argCenter, TRotationBy90 argRotation)
        {
            foreach (var original in this.originalObjects)
                original.RotateBy90(argCenter, argRotation);
        }

        public override void Mirror(rt_basic.TLocation argAxis)
        {
            foreach (var original in this.originalObjects)
                original.Mirror(argAxis);
        }

        public override void AlignToGrid()
        {
            foreach (var original in this.originalObjects)
            {
                // Alignment is skipped for objects with no document or whose document has the snap
                // grid off.
                var document = original.GetDocument();
                if (document != null && document.GetState_SnapGridOn())
                    HotSpotUtils.AlignToGrid(original, document.GetState_SnapGridSize());
            }
        }

        public override void RevertChanges()
        {
            // Restores each object from the copy at the same index, then announces the revert when
            // robots are enabled.
            for (var index = 0; index < this.originalObjects.Count; ++index)
            {
                var originalObject = this.originalObjects[index];
                var savedObject = this.savedObjects[index];
                originalObject.I_RestoreFromCopy(savedObject);
                if (this.robotsEnabled)
                    this.robotManager?.SendMessage(originalObject, Consts.c_BroadCast, 5,
                        Consts.c_NoEventData);
            }

            this.originalObjects.Clear();
            this.savedObjects.Clear();
            // The lists are emptied before the base ends the transaction, so a later edit needs a
            // new SetObjects call.
            base.RevertChanges();
        }

        public override void StoreChanges()
        {
            // The robot check is made once, so either every original gets the store message or
            // none does.
            if (this.robotsEnabled)
            {
                foreach (var originalObject in this.originalObjects)
                    this.robotManager?.SendMessage(originalObject, Consts.c_BroadCast, 3,
                        Consts.c_NoEventData);
            }

            this.originalObjects.Clear();
            this.savedObjects.Clear();
            base.StoreChanges();
        }
    }
}
