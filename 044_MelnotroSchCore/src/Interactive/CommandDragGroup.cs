/*
 * Gathers the objects to drag, either one given object or the spatial objects in the document's
 * selection, and hands them to a command manager that moves, rotates and mirrors them. A bounding
 * rectangle and two redraw flags are kept in step with every change. SetDocumentWindow has to run
 * before the other methods, because it creates the command manager and opens its transaction.
 * SetupToMoveObject then fills the object lists. PrepareForInteractive turns off drawing and opens
 * a batch update, and UpdateAfterInteractive stores or reverts the changes, turns drawing back on
 * and closes the batch; DoFinalize reverts and empties the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.Editor;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Toolbox;
using Melnotro.Sch.Interfaces.Compilation;
using Basic;
using DXP;
using GraphicalDocData;
using rt_basic;
using RT_CommonInterfaces;
using RT_SchDataModel;
using SCHInterfaces;
using static DXP.ADWideStrings;
using Rt_Schematic;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Router;
using Melnotro.Sch.DataModel.EngineObjects;

namespace Melnotro.Sch.Core.Interactive
{
    internal class CommandDragGroup : IDragGroup
    {
        /// <summary>
        /// One text key per dragged object: the numeric object id, a colon and the unique id, plus
        /// a colon and the selected vertex index for wires; for example, id 7, unique id ABC and
        /// vertex 2 give "7:ABC:2".
        /// </summary>
        private readonly ADWideStrings objectList = new ADWideStrings();
        private readonly List<IGraphicalObject> graphicalObjects = new List<IGraphicalObject>();
        private readonly List<ISchDataGraphicalObject> dataObjects = new List<ISchDataGraphicalObject>();
        /// <summary>
        /// Holds the union rectangle of the dragged data objects. Moves shift it in place, while
        /// rotations and mirrors rebuild it from dataObjects.
        /// </summary>
        private readonly BoundingRectangleCalculator bboxCalculator = new BoundingRectangleCalculator(true, true, true);
        private ISCH_DocumentInterface documentInterface;
        private ISchDocument schDocument;
        private BaseCommandManager commandManager;

        /// <summary>
        /// Flag that indicates if the junctions has to be redrawn
        /// </summary>
        private bool redrawJunctionsRequired;
        private bool redrawRequired;

        public CommandDragGroup()
        {
            redrawJunctionsRequired = true;
            redrawRequired = true;
        }

        /// <summary>
        /// Moves objects by delta x delta y
        /// </summary>
        public void MoveByXY(int argDx, int argDy)
        {
            commandManager.Move(argDx, argDy);
            commandManager.UpdateSchData();

            // Shifting the box by the same delta avoids a full rebuild. The |= keeps a redraw that
            // is already pending and only asks for a new one when the delta is non-zero.
            bboxCalculator.MoveBy(argDx, argDy);
            this.redrawRequired |= argDx != 0 || argDy != 0;
        }

        public void RotateBy90(TLocation argCenter, TRotationBy90 argRotation)
        {
            commandManager.Rotate(argCenter, argRotation);
            commandManager.UpdateSchData();

            RecalculateBBox();

            // r0 is no rotation, so it alone does not force a redraw.
            this.redrawRequired |= argRotation != TRotationBy90.r0;            
        }

        public void MirrorX(TLocation argxis)
        {            
            commandManager.Mirror(argxis);
            commandManager.UpdateSchData();

            RecalculateBBox();
            this.redrawRequired = true;
        }

        public void MirrorY(TLocation argxis)
        {
            commandManager.Mirror(argxis);
            // A mirror followed by a half turn about the same point is a reflection across the
            // perpendicular axis through that point.
            commandManager.Rotate(argxis, TRotationBy90.r180);
            commandManager.UpdateSchData();

            RecalculateBBox();
            this.redrawRequired = true;
        }

        private void RecalculateBBox()
        {
            // The box is rebuilt from scratch because after a rotation or mirror it cannot be
            // derived from the old box.
            this.bboxCalculator.Reset();
            foreach (var schDataGraphicalObject in dataObjects)
            {
                // Wires skip the padding adjustment, matching what AddSingleObject does when the
                // box is first built.
                bboxCalculator.ProcessObject(schDataGraphicalObject, !(schDataGraphicalObject is ISchDataWire));
            }
        }

        /// <summary>
        /// Probably not used.
        /// </summary>
        /// <param name="argView"></param>
        public void SnapToHotSpot(ISCH_GraphicalViewInterface argView)
        {            
        }


        /// <summary>
        /// Gets the bounding box
        /// </summary>
        /// <param name="argR1">The r1.</param>
        /// <param name="argR2">The r2.</param>
        /// <returns>true if successful</returns>
        public bool GetBoundingRectangle(ref TCoordRect argR1, ref TCoordRect argR2)
        {
            // With nothing processed there is no rectangle, so both ref arguments are left
            // untouched.
            if (bboxCalculator.IsEmpty())
            {
                return false;
            }
            var boundingRect = bboxCalculator.GetRect();
            argR1.Top = boundingRect.Top;
            argR1.Bottom = boundingRect.Bottom;
            argR1.Left = boundingRect.Left;
            argR1.Right = boundingRect.Right;
            // Both output rectangles receive the same bounds.
            argR2 = argR1;
            return true;
        }

        /// <summary>
        /// Not used in the C# version since this is reset automatically on every request.
        /// </summary>
        public void ResetWiresCrossOverArrays()
        {
        }

        /// <summary>
        /// Not used in the C# version since this is reset automatically on every request.
        /// </summary>
        public void RemoveConnections()
        {
        }

        public void Export_ToScreen_Invert(ISCH_GraphicalViewInterface argView)
        {
            // Each dragged object is drawn inverted into the given view, and the flag stays clear
            // until the next change sets it.
            graphicalObjects.ForEach(argView.DrawInverted);
            this.redrawRequired = false;
        }

        public bool RedrawJunctionsIfNeeded()
        {
            // Returns true only when a redraw was flagged, as the flag's
            // name says; the flag is cleared either way.
            bool redrawNeeded = this.redrawJunctionsRequired;
            this.redrawJunctionsRequired = false;
            return redrawNeeded;
        }

        /// <summary>
        /// Sets up the drag group to move an object.
        /// </summary>
        /// <param name="argObjectToMove">if null add all objects from the current selection to bounding box.</param>
        public void SetupToMoveObject(IGraphicalObject argObjectToMove)
        {
            // The lists and the box are emptied first, so repeated setups do not accumulate
            // objects.
            Clear();

            if (argObjectToMove == null)
            {
                AddSelection();
            }
            else
            {
                AddSingleObject(argObjectToMove);
            }
            
            // The command manager receives both the data objects and their text keys built in
            // AddSingleObject.
            commandManager.SetObjects(dataObjects);
            commandManager.SetObjects(objectList);

            // Only a single given object is aligned to the grid here; because alignment can shift
            // it, the data is pushed and the box is rebuilt afterwards.
            if (argObjectToMove != null)
            {
                this.commandManager.AlignToGrid();
                this.commandManager.UpdateSchData();
                this.RecalculateBBox();
                this.redrawRequired = true;
            }
        }

        private void Clear()
        {
            objectList.Clear();
            graphicalObjects.Clear();
            dataObjects.Clear();
            this.bboxCalculator.Reset();
        }

        /// <summary>
        /// Adds a single object to the bbox calculation object list.
        /// </summary>
        /// <param name="graphicalObject"></param>
        private void AddSingleObject(IGraphicalObject graphicalObject)
        {
            // A null object is ignored.
            if (graphicalObject == null) return;

            graphicalObjects.Add(graphicalObject);
            TObjectId objectId = graphicalObject.GetState_ObjectId();
            string uniqueId = graphicalObject.GetState_UniqueId();

            var builder = new StringBuilder(16);
            builder.Append((int)objectId);
            builder.Append(':');
            builder.Append(uniqueId);

            IWire wire = graphicalObject as IWire;
            if (wire != null)
            {
                // Also append selected vertex index
                var index = wire.GetState_SelectedVertexIndex();
                builder.Append(':');
                builder.Append(index);
            }

            objectList.Add(builder.ToString());

            // An object that does not own a data object is still listed in graphicalObjects and
            // objectList, but it adds nothing to dataObjects or the box.
            if (graphicalObject is ISchDataObjectOwner com)
            {
                ISchDataGraphicalObject data = com.GetDataObject() as ISchDataGraphicalObject;
                // Padding adjustment is needed for all non-wire objects
                bboxCalculator.ProcessObject(data, wire == null);
                dataObjects.Add(data);
            }
        }

        private void AddSelection()
        {
            // Selected objects are added only if their object id is in the spatial object set;
            // other selected objects are skipped.
            HashSet<TObjectId> spactialObjectIdHash = new HashSet<TObjectId>(SchDataConsts.SpatialObjectObjectIdSet);
            var selectedObjects = schDocument.GetState_SelectedObjects();
            foreach (var graphicalObject in selectedObjects.Count().GetObjects(selectedObjects.At))
            {
                if (spactialObjectIdHash.Contains(graphicalObject.GetState_ObjectId()))
                {
                    AddSingleObject(graphicalObject);
                }
            }
        }

        public bool HasLockedObject()
        {
            // True if at least one dragged object is graphically locked; false for an empty group.
            return graphicalObjects.Any(g => g.GetState_GraphicallyLocked());
        }

        /// <summary>
        /// Call this if any of the objects of this drag group have been moved.
        /// </summary>
        public void Moved()
        {
            this.redrawJunctionsRequired = true;
            this.redrawRequired = true;            
        }

        /// <summary>
        /// Pending changes are reverted before the lists are emptied.
        /// </summary>
        public void DoFinalize()
        {
            this.commandManager.RevertChanges();
            Clear();
        }

        public void PrepareForInteractive()
        {
            // Drawing is turned off for every dragged object and a batch update is opened.
            // UpdateAfterInteractive turns drawing back on and ends the batch, so the two calls
            // belong together.
            foreach (var gob in graphicalObjects)
            {
                gob.SetEnableDraw(false);
                gob.GraphicallyInvalidate();
            }
            schDocument.GetState_ViewNotifier().Notify_BatchUpdateBegin();
        }

        public void UpdateAfterInteractive(bool argInteractiveResult)
        {
            // A true result keeps the changes made during the drag; false rolls them back.
            if (argInteractiveResult)
            {
                this.commandManager.StoreChanges();
            }
            else
            {
                this.commandManager.RevertChanges();
            }
            
            foreach (var gob in graphicalObjects)
            {
                gob.SetEnableDraw(true);
                gob.GraphicallyInvalidate();
            }
            schDocument.GetState_ViewNotifier().Notify_BatchUpdateEnd();
        }

        public void SetDocumentWindow(ISCH_DocumentInterface argDWin)
        {
            documentInterface = argDWin;
            schDocument = argDWin.GetIData();

            string sheetName = schDocument.GetState_DocumentName();
            // A fresh command manager is created for this document's sheet name each time a
            // document window is set.
            commandManager = IoCProvider.Resolve<ISchDynamicCompilatorExt>().CreateCommandManager(null, sheetName, RouterUtils.NewRouterEnabled()) as BaseCommandManager;
            // The transaction is opened here, before any move, rotate or mirror reaches the
            // command manager.
            commandManager.BeginTransaction(TSchCommandType.sctNone);

            redrawJunctionsRequired = true;
            redrawRequired = true;
        }

        /// <summary>
        /// Gets the moving object.
        /// </summary>
        /// <returns>This method returns NULL if the renaming object is ambiguous, aka there are several objects moved. In such cases the routing is not required.</returns>
        public IGraphicalObject GetMovingObject()
        {
            // With zero objects, or two or more, there is no single moving object, so null is
            // returned.
            if (dataObjects.Count != 1)
            {
                return null;
            }

            return dataObjects[0].GetOwner() as IGraphicalObject;
        }

        public ISchDocument SchDocument()
        {
            return this.schDocument;
        }

        public bool IsRedrawRequired()
        {
            return this.redrawRequired;
        }
    }
}
