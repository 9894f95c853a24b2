/*
 * Serves as the base of the data-model objects. It stores the object id, the external owner, two
 * container links and the indices used to save and reload parent links. ownerContainer is the
 * current parent and originalContainer is a fallback parent; the top-most lookups climb these
 * chains to a root object and from there reach the owner of a document. Copying is split:
 * CopyFieldsTo handles visible properties and CopyAdditionalFieldsTo handles container and save
 * bookkeeping. Replicate runs both on a new object created by the model factory. UpdateOwner
 * rebuilds a parent link by looking the parent up at ownerIndexForSave in a loaded list.
 */
using System;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataObject : ISchDataObject
    {
        /// <summary>
        /// Starts accessible and outside any container, with no container links, save indices of -1
        /// and an empty unique id.
        /// </summary>
        public SchDataObject(ISch_BasicContainer owner, TObjectId objectId)
        {
            this.owner = owner;
            this.objectId = objectId;
            isAccessible = true;
            inContainer = false;
            originalContainer = null;
            ownerContainer = null;
            ownerIndexForSaveAdditionalList = false;
            ownerIndexForSave = -1;
            indexInSheetForSave = -1;
            ignoreOnLoad = false;
            uniqueId = string.Empty;
        }
        
        /// <summary>
        /// Copies every field, including the owner and both container references, so the copy
        /// points at the same parent objects rather than at copies of them.
        /// </summary>
        public SchDataObject(SchDataObject dataObject)
        {
            objectId = dataObject.objectId;
            owner = dataObject.owner;
            isAccessible = dataObject.isAccessible;
            inContainer = dataObject.inContainer;
            originalContainer = dataObject.originalContainer;
            ownerContainer = dataObject.ownerContainer;
            ownerIndexForSaveAdditionalList = dataObject.ownerIndexForSaveAdditionalList;
            ownerIndexForSave = dataObject.ownerIndexForSave;
            indexInSheetForSave = dataObject.indexInSheetForSave;
            ignoreOnLoad = dataObject.ignoreOnLoad;
            uniqueId = dataObject.uniqueId;
        }

        public ISch_BasicContainer Owner
        {
            get
            {
                return owner;
            }
        }

        public bool GetIsAccessible()
        {
            return isAccessible;
        }

        public void SetIsAccessible(bool argValue)
        {
            isAccessible = argValue;
        }

        public bool GetIgnoreOnLoad()
        {
            return ignoreOnLoad;
        }

        public void SetIgnoreOnLoad(bool argValue)
        {
            ignoreOnLoad = argValue;
        }

        public TObjectId GetObjectID()
        {
            return objectId;
        }

        public ISch_BasicContainer GetOwner()
        {
            return owner;
        }

        public void SetOwner(ISch_BasicContainer argValue)
        {
            owner = argValue;
        }

        public ISchDataObject GetOwnerContainer()
        {
            return ownerContainer;
        }
        
        /// <summary>
        /// The argument is cast to SchDataObject, so another ISchDataObject implementation throws
        /// InvalidCastException; null is accepted.
        /// </summary>
        public void SetOwnerContainer(ISchDataObject argObj)
        {
            ownerContainer = (SchDataObject)argObj;
        }

        public bool GetInContainer()
        {
            return inContainer;
        }

        public void SetInContainer(bool argValue)
        {
            inContainer = argValue;
        }

        public ISchDataObject GetOriginalContainer()
        {
            return originalContainer;
        }

        public void SetOriginalContainer(ISchDataObject argValue)
        {
            originalContainer = (SchDataObject)argValue;
        }

        public bool GetOwnerIndexForSaveAdditionalList()
        {
            return ownerIndexForSaveAdditionalList;
        }

        public void SetOwnerIndexForSaveAdditionalList(bool argValue)
        {
            ownerIndexForSaveAdditionalList = argValue;
        }

        public int GetOwnerIndexForSave()
        {
            return ownerIndexForSave;
        }

        public void SetOwnerIndexForSave(int argValue)
        {
            ownerIndexForSave = argValue;
        }

        public int GetIndexInSheetForSave()
        {
            return indexInSheetForSave;
        }

        public void SetIndexInSheetForSave(int argValue)
        {
            indexInSheetForSave = argValue;
        }

        public string GetUniqueId()
        {
            return uniqueId;
        }

        /// <summary>
        /// A null value is stored as an empty string.
        /// </summary>
        public virtual void SetUniqueId(string argValue)
        {
            uniqueId = argValue ?? string.Empty;
        }

        /// <summary>
        /// Base objects have no handle: the getter returns an empty string and the setter ignores
        /// its argument.
        /// </summary>
        public virtual string GetHandle()
        {
            return string.Empty;
        }

        public virtual void SetHandle(string argValue)
        {
        }

        /// <summary>
        /// Does nothing at this level; types that own child objects override it to pass each child
        /// to the processor.
        /// </summary>
        public virtual void ProcessFieldObjects(ISchDataObjectProcessor processor, ISchDataObjectFilter filter)
        {
        }

        /// <summary>
        /// Looks up the parent at ownerIndexForSave in the given list and, when that entry is a
        /// container, adds this object to it with AddEx. An index out of range or an entry that is
        /// not a container leaves the object unattached.
        /// </summary>
        public virtual void UpdateOwner(ISchDataObjectList argList)
        {
            var schDataObject = GetOwnerFromList(argList) as ISchDataContainer;
            if (schDataObject != null)
            {
                schDataObject.AddEx(this);
            }
        }

        /// <summary>
        /// Follows ownerContainer links until it reaches an object that has none. An object with no
        /// parent returns itself, so the result is never null.
        /// </summary>
        public ISchDataObject GetTopMostContainer()
        {
            SchDataObject schDataObject = this;
            SchDataObject schDataObject2;
            while ((schDataObject2 = schDataObject.ownerContainer) != null)
            {
                schDataObject = schDataObject2;
            }
            return schDataObject;
        }

        public ISch_BasicContainer GetTopMostContainerOwner()
        {
            var topMostContainer = GetTopMostContainer();
            return topMostContainer?.GetOwner();
        }

        /// <summary>
        /// At each step it prefers the current parent and falls back to originalContainer, so a
        /// detached object can still reach its original root. For example, if A has no
        /// ownerContainer but has originalContainer B, and B's ownerContainer is C, which has no
        /// links, the result is C.
        /// </summary>
        public ISchDataObject GetOriginalTopMostContainer()
        {
            SchDataObject schDataObject = this;
            SchDataObject schDataObject2;
            SchDataObject schDataObject3;
            for (schDataObject2 = (schDataObject.ownerContainer ?? schDataObject.originalContainer);
                 schDataObject2 != null;
                 schDataObject2 = schDataObject3)
            {
                schDataObject = schDataObject2;
                schDataObject3 = (schDataObject2.ownerContainer ?? schDataObject2.originalContainer);
            }
            return schDataObject;
        }

        public ISch_BasicContainer GetOriginalTopMostContainerOwner()
        {
            var originalTopMostContainer = GetOriginalTopMostContainer();
            return originalTopMostContainer?.GetOwner();
        }

        /// <summary>
        /// Uses the current root only if it is a background or overlay document, and otherwise uses
        /// the original root. The owner is returned only when the chosen root is a SchDataDocument;
        /// in every other case the result is null.
        /// </summary>
        public ISch_BasicContainer GetOwnerDocumentOwner()
        {
            var iSchDataObject = GetTopMostContainer();
            if (iSchDataObject == null ||
                (iSchDataObject.GetObjectID() != TObjectId.eBackgroundDocument &&
                 iSchDataObject.GetObjectID() != TObjectId.eOverlayDocument))
            {
                iSchDataObject = GetOriginalTopMostContainer();
            }
            var dataDocument = iSchDataObject as SchDataDocument;
            return dataDocument?.Owner;
        }

        /// <summary>
        /// Returns the owner of the nearest eDocument ancestor, or of the top-most object when no
        /// eDocument is met on the way up.
        /// </summary>
        public ISch_BasicContainer GetDocumentOwner()
        {
            var document = GetDocument();
            return document?.GetOwner();
        }

        /// <summary>
        /// Creates an object with the same id and a null owner through the model factory, then
        /// copies both visible fields and bookkeeping. The replica therefore shares the container
        /// link, save indices and unique id, but neither the owner nor originalContainer.
        /// </summary>
        public virtual ISchDataObject Replicate()
        {
            var schDataObject = SchDataModel.Instance.CreateDataModelObject(null, GetObjectID());
            CopyFieldsTo(schDataObject);
            CopyAdditionalFieldsTo(schDataObject);
            return schDataObject;
        }

        /// <summary>
        /// Copies only isAccessible; each subclass calls this base first and then adds its own
        /// fields.
        /// </summary>
        public virtual void CopyFieldsTo(ISchDataObject argDataObject)
        {
            argDataObject.SetIsAccessible(isAccessible);
        }

        /// <summary>
        /// Resets accessibility, container membership and the save indices. ignoreOnLoad, uniqueId,
        /// owner and originalContainer are left unchanged.
        /// </summary>
        public virtual void SetDefault(TUnitSystem argUnit)
        {
            isAccessible = true;
            inContainer = false;
            ownerContainer = null;
            ownerIndexForSave = -1;
            indexInSheetForSave = -1;
            ownerIndexForSaveAdditionalList = false;
        }

        /// <summary>
        /// Copies container and save bookkeeping, including the ownerContainer reference itself,
        /// but not originalContainer or owner.
        /// </summary>
        public virtual void CopyAdditionalFieldsTo(ISchDataObject destination)
        {
            destination.SetInContainer(inContainer);
            destination.SetOwnerContainer(ownerContainer);
            destination.SetOwnerIndexForSaveAdditionalList(ownerIndexForSaveAdditionalList);
            destination.SetOwnerIndexForSave(ownerIndexForSave);
            destination.SetIndexInSheetForSave(indexInSheetForSave);
            destination.SetIgnoreOnLoad(ignoreOnLoad);
            destination.SetUniqueId(uniqueId);
        }

        /// <summary>
        /// Climbs ownerContainer links until it finds an object whose id is eDocument. If the chain
        /// ends first, the top-most object is returned, so the result is not always a document.
        /// </summary>
        public ISchDataObject GetDocument()
        {
            ISchDataObject schDataObject = this;
            while (schDataObject.GetObjectID() != TObjectId.eDocument)
            {
                var ownerContainer = schDataObject.GetOwnerContainer();
                if (ownerContainer == null)
                {
                    break;
                }
                schDataObject = ownerContainer;
            }
            return schDataObject;
        }

        /// <summary>
        /// Returns the ownerContainer's owner, which is an instance of ISch_BasicContainer
        /// </summary>
        public ISch_BasicContainer GetOwnerContainerOwner()
        {
            return ownerContainer?.owner;
        }

        public virtual bool HandleNeeded()
        {
            return false;
        }

        public virtual void CreateHandle()
        {
        }

        public virtual void DestroyHandle()
        {
        }

        /// <summary>
        /// Returns null for the default of -1 or for any index past the end of the list.
        /// </summary>
        protected ISchDataObject GetOwnerFromList(ISchDataObjectList list)
        {
            if (ownerIndexForSave >= 0 && ownerIndexForSave < list.Count())
            {
                return list.Get(ownerIndexForSave);
            }
            return null;
        }
        
        private readonly TObjectId objectId;
        private ISch_BasicContainer owner;
        private bool isAccessible;
        private bool inContainer;
        private SchDataObject originalContainer;
        private SchDataObject ownerContainer;
        private bool ownerIndexForSaveAdditionalList;
        /// <summary>
        /// Position of the parent in the save list; -1 means no parent index has been set.
        /// </summary>
        private int ownerIndexForSave;
        private int indexInSheetForSave;
        private bool ignoreOnLoad;
        private string uniqueId;
    }
}
