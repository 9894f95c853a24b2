/*
 * Base for command managers: it stores the data objects an edit acts on plus one open-transaction
 * flag, and leaves the edit operations to subclasses. Every object setter turns its input into
 * data containers and passes them through the virtual SetObjects, so overrides see each change of
 * target. The input can be a single object, a clipboard container's descendants, a selection or an
 * interface list. BeginTransaction refuses while a transaction is open, and StoreChanges or
 * RevertChanges close it.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Model;
using NLog;
using RT_CommonInterfaces;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Editor
{
    public abstract class BaseCommandManager : ISchCommandManagerExt
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        
        private IReadOnlyList<ISchDataObject> dataObjects;
        private bool inTransaction;

        public abstract void UpdatePinsAndReroute();
        public abstract void Move(int argDx, int argDy);
        public abstract void Rotate(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 argRotation);
        public abstract void Mirror(rt_basic.TLocation argAxis);
        public abstract void AlignToGrid();
        public abstract void ForwardChanges(IGraphicalObject argObject);
        public abstract void UpdateSchData();
        public abstract void EnableRobots(bool argEnable);

        public virtual void SetObjects(IReadOnlyList<ISchDataObject> dataObjects)
        {
            // Copies the input, so later changes to the caller's list do not alter the target set.
            this.dataObjects = dataObjects.ToList();
        }

        public void SetObject(IGraphicalObject obj)
        {
            // A clipboard container is replaced by all of its graphical descendants rather than
            // being targeted itself.
            if (obj is IClipBoardContainer container)
            {
                this.SetObjectsFromContainer(container);
            }
            else
            {
                this.SetObjects(new List<ISchDataObject> { obj.GetSchDataContainer() });
            }
        }
        
        private void SetObjectsFromContainer(IGraphicalObject container)
        {
            var schIterator = new SchIterator(container.GetSchDataContainer())
                {Depth = TLookupDepth.eAllChildren};
            
            var graphicalObjects = schIterator.GetObjects<IGraphicalObject>().ToList();
            this.SetObjects(graphicalObjects.Select(s => s.GetSchDataContainer()).ToList());
        }

        public void SetSelectedObjects(ISelectedObjects selectedObjects)
        {
            // The selection is read through its count and indexed accessor.
            var graphicalObjects = ListUtils.GetObjects<IGraphicalObject>(selectedObjects.Count(), selectedObjects.At);
            this.SetObjects(graphicalObjects.Select(s => s.GetSchDataContainer()).ToList());
        }

        public void SetObjectList(ISafeInterfaceList list)
        {
            this.SetObjects(list.GetItems<IGraphicalObject>().Select(s => s.GetSchDataContainer()).ToList());
        }

        public void SetObjects(IWideStrings argObjects)
        {
        }

        /// <summary>
        /// A second begin before store or revert returns false and leaves the open transaction as
        /// it is.
        /// </summary>
        public bool BeginTransaction(Rt_Schematic.TSchCommandType argCommandType)
        {
            if (inTransaction)
            {
                return false;
            }
            else
            {
                inTransaction = true;
                return true;
            }
        }

        public virtual void StoreChanges()
        {
            inTransaction = false;
        }

        public virtual void RevertChanges()
        {
            inTransaction = false;
        }

        /// <summary>
        /// Null until some SetObjects overload has run.
        /// </summary>
        protected IReadOnlyList<ISchDataObject> GetObjects()
        {
            return dataObjects;
        }
    }
}
