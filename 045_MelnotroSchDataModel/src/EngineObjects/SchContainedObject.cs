using RT_SchDataModel;
using Rt_Schematic;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Root of the engine objects: wraps one data object of the data model, whose owner points back
    /// to this wrapper. A null data object makes the wrapper create a new one of its own kind.
    /// </summary>
    public abstract class SchContainedObject
    {
        private int indexAtDeletion = -1;

        public SchDataObject DataObject { get; private set; }

        /// <summary>
        /// True when the wrapper was built around an existing data object (loaded or replicated),
        /// false when it created a new one.
        /// </summary>
        protected bool CreatedByDataObject { get; }

        protected SchContainedObject(ISchDataObject dataObject)
        {
            CreatedByDataObject = dataObject != null;
            if (dataObject == null)
            {
                dataObject = SchDataModel.Instance.CreateDataModelObject(this as ISch_BasicContainer, GetState_ObjectId());
            }
            SetDataObject(dataObject);
        }

        /// <summary>
        /// The kind of the wrapped data object; wrappers of a fixed kind override it, so that a
        /// wrapper made without a data object creates one of its kind.
        /// </summary>
        public virtual TObjectId GetState_ObjectId() => DataObject?.GetObjectID() ?? default(TObjectId);

        public SchDataObject GetDataObject() => DataObject;

        protected void SetDataObject(ISchDataObject dataObject)
        {
            DataObject = dataObject as SchDataObject;
            dataObject?.SetOwner(this as ISch_BasicContainer);
        }

        public void SetIndexAtDeletion(int index)
        {
            indexAtDeletion = index;
        }

        public int GetIndexAtDeletion()
        {
            return indexAtDeletion;
        }

        public bool HandleNeeded()
        {
            return DataObject != null && DataObject.HandleNeeded();
        }

        public void CreateHandle()
        {
            DataObject?.CreateHandle();
        }

        public void DestroyHandle()
        {
            DataObject?.DestroyHandle();
        }
    }
}
