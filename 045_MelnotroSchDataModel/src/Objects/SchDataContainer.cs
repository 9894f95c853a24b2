/*
 * Keeps an ordered list of child data objects, which is created on the first Add, and sets each
 * child's owner and in-container flag. It also registers handles in the owning SchDataDocument,
 * and creating or destroying a container's handle repeats the step for child containers and field
 * objects. The Ex variants of add and remove combine list edits with handle work, while the plain
 * variants only edit the list and flags. For saving, AddToListForSave flattens the tree into a
 * base list and an additional list, recording each child's parent position. GetIteratedObjectList
 * and FilterContainer walk the tree under a filter's depth rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects.Comparators;
using Melnotro.Sch.DataModel.Processors;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataContainer : SchDataObject, ISchDataContainer, ISchDataObjectProcessor
    {
        /// <summary>
        /// Handle processors are created on first use and reused for every later field-object pass.
        /// </summary>
        private SchDataCreateHandleProcessor createHandleProcessor;
        private SchDataDestroyHandleProcessor destroyHandleProcessor;
        private int generalField;
        /// <summary>
        /// Stays null until the first Add, so every reader treats null as an empty container.
        /// </summary>
        private List<ISchDataObject> objectList;
        public SchDataContainer(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }
        /// <summary>
        /// The copy shares the same child list instance and processors, so adding or removing
        /// through either container changes both.
        /// </summary>
        public SchDataContainer(SchDataContainer dataContainer) : base(dataContainer)
        {
            createHandleProcessor = dataContainer.createHandleProcessor;
            destroyHandleProcessor = dataContainer.destroyHandleProcessor;
            generalField = dataContainer.generalField;
            objectList = dataContainer.objectList;
        }
        /// <summary>
        /// There is no duplicate check, and no handle is created here. AddEx does that once the
        /// owner and flag are in place.
        /// </summary>
        public virtual void Add(ISchDataObject argChild)
        {
            if (objectList == null)
            {
                objectList = new List<ISchDataObject>();
            }
            objectList.Add(argChild);
            argChild.SetOwnerContainer(this);
            argChild.SetInContainer(true);
        }
        public void AddEx(ISchDataObject argChild)
        {
            Add(argChild);
            if (argChild.HandleNeeded())
            {
                argChild.CreateHandle();
            }
        }
        /// <summary>
        /// Appends this container and then, depth-first, every container below it. Each descendant
        /// records the position of its parent in argList and is flagged as owned from the
        /// additional list.
        /// </summary>
        public void AddToAdditionalListForSave(ISchDataObjectList argList)
        {
            argList.Add(this);
            if (GetOwnerContainer() is ISchDataContainer container)
            {
                SetIndexInSheetForSave(container.IndexOf(this));
            }
            // This is read right after the append. For example, 5 entries give 4, the index that
            // first-level child containers store as their owner index.
            var ownerIndexForSave = argList.Count() - 1;
            var schDataIterator = new SchDataIterator(this);
            schDataIterator.SetDepth(TLookupDepth.eLookupFirstLevel);
            foreach (var schDataObject in schDataIterator)
            {
                if (!(schDataObject is ISchDataContainer container2))
                {
                    continue;
                }
                container2.SetOwnerIndexForSave(ownerIndexForSave);
                container2.SetOwnerIndexForSaveAdditionalList(true);
                container2.AddToAdditionalListForSave(argList);
            }
        }
        /// <summary>
        /// Children are sorted before recursion, so the save order comes from
        /// SchDataObjectComparator and not from list order. Children whose object id is in
        /// AdditionalObjectObjectIdSet go, with their whole subtree, to the additional list. All
        /// others recurse into the base list. Both kinds get the additional-list flag set to false
        /// because their parent sits in the base list.
        /// </summary>
        public virtual void AddToListForSave(ISchDataObjectList argBaseList, ISchDataObjectList argAdditionalList)
        {
            argBaseList.Add(this);
            if (GetOwnerContainer() is ISchDataContainer container)
            {
                SetIndexInSheetForSave(container.IndexOf(this));
            }
            var ownerIndexForSave = argBaseList.Count() - 1;
            var list = new List<ISchDataContainer>();
            FillChildrenListForSave(list);
            var collection = new SchDataObjectComparator();
            list.Sort(collection);
            foreach (var schDataContainer in list)
            {
                schDataContainer.SetOwnerIndexForSave(ownerIndexForSave);
                schDataContainer.SetOwnerIndexForSaveAdditionalList(false);
                if (SchDataConsts.AdditionalObjectObjectIdSet
                            .Contains(schDataContainer.GetObjectID()))
                {
                    schDataContainer.AddToAdditionalListForSave(argAdditionalList);
                }
                else
                {
                    schDataContainer.AddToListForSave(argBaseList, argAdditionalList);
                }
            }
        }
        /// <summary>
        /// Counts direct children only, whether or not they are containers.
        /// </summary>
        public virtual int Count()
        {
            if (objectList == null)
            {
                return 0;
            }
            return objectList.Count;
        }
        /// <summary>
        /// Only container descendants are counted, at every depth. For example, two child
        /// containers, one of which holds three containers, give 1 + (1 + 3) = 5. Non-container
        /// children add nothing.
        /// </summary>
        public virtual int CountAllLevels()
        {
            var num = 0;
            if (objectList != null)
            {
                foreach (var schDataObject in objectList)
                {
                    if (!(schDataObject is ISchDataContainer container))
                    {
                        continue;
                    }
                    num += 1 + container.CountAllLevels();
                }
            }
            return num;
        }
        /// <summary>
        /// Returns null only when no list exists. Otherwise an index out of range throws from the
        /// List indexer.
        /// </summary>
        public virtual ISchDataObject GetAt(int argIndex)
        {
            if (objectList == null)
            {
                return null;
            }
            return objectList[argIndex];
        }
        public virtual void Clear()
        {
            if (objectList == null)
            {
                return;
            }
            objectList.Clear();
        }
        public int GetGeneralField()
        {
            return generalField;
        }
        /// <summary>
        /// Only children of the concrete SchDataContainer type are filtered here. Field objects are
        /// then passed to ProcessFieldObjects with this container as the processor, so
        /// ProcessObject below filters any field object that is a container.
        /// </summary>
        public virtual void GetIteratedObjectList(ISchDataObjectFilter filter)
        {
            if (objectList != null)
            {
                foreach (var schDataObject in objectList)
                {
                    if (!(schDataObject is SchDataContainer container))
                    {
                        continue;
                    }
                    FilterContainer(container, filter);
                }
            }
            ProcessFieldObjects(this, filter);
        }
        /// <summary>
        /// Returns -1 unless the child is flagged as in a container and its owner is this exact
        /// instance, even if the object sits in the list.
        /// </summary>
        public virtual int IndexOf(ISchDataObject argChild)
        {
            var result = -1;
            if (objectList == null || !argChild.GetInContainer() ||
                !ReferenceEquals(argChild.GetOwnerContainer(), this))
            {
                return result;
            }
            return objectList.IndexOf(argChild);
        }
        /// <summary>
        /// Does nothing before the list exists. Unlike Add, it sets neither the owner nor the
        /// in-container flag.
        /// </summary>
        public virtual void Insert(ISchDataObject argChild, int argIndex)
        {
            objectList?.Insert(argIndex, argChild);
        }
        /// <summary>
        /// The reference's index is read after argObj is removed, because removing an earlier item
        /// shifts it. For [A,B,C], moving A before C removes A to give [B,C], finds C at 1, and
        /// yields [B,A,C]. Nothing changes if either object is absent.
        /// </summary>
        public virtual void MoveObjectBeforeReference(ISchDataObject argObj, ISchDataObject argRef)
        {
            if (objectList == null)
            {
                return;
            }
            if (!objectList.Contains(argRef))
            {
                return;
            }
            if (objectList.Remove(argObj))
            {
                var index = objectList.IndexOf(argRef);
                objectList.Insert(index, argObj);
            }
        }
        /// <summary>
        /// For [A,B,C], moving A behind C removes A to give [B,C], finds C at 1, and inserts at 2,
        /// giving [B,C,A].
        /// </summary>
        public virtual void MoveObjectBehindReference(ISchDataObject argObj, ISchDataObject argRef)
        {
            if (objectList == null)
            {
                return;
            }
            if (!objectList.Contains(argRef))
            {
                return;
            }
            if (objectList.Remove(argObj))
            {
                var index = objectList.IndexOf(argRef);
                objectList.Insert(index + 1, argObj);
            }
        }
        /// <summary>
        /// The insert runs even when argObj was not in the list, which adds it without owner or
        /// flag changes.
        /// </summary>
        public virtual void MoveObjectToBeginning(ISchDataObject argObj)
        {
            if (objectList == null)
            {
                return;
            }
            objectList.Remove(argObj);
            objectList.Insert(0, argObj);
        }
        public virtual void MoveObjectToEnd(ISchDataObject argObj)
        {
            if (objectList == null)
            {
                return;
            }
            objectList.Remove(argObj);
            objectList.Add(argObj);
        }
        /// <summary>
        /// argIdx counts positions after removal. Insert throws if it exceeds the remaining count.
        /// </summary>
        public virtual void MoveObjectToIndex(ISchDataObject argObj, int argIdx)
        {
            if (objectList == null)
            {
                return;
            }
            objectList.Remove(argObj);
            objectList.Insert(argIdx, argObj);
        }
        public virtual void MoveObjectsOfTypesToFront(HashSet<TObjectId> ids)
        {
            SchContainerUtils.MoveObjectsOfTypesToFront(objectList, ids);
        }
        /// <summary>
        /// The owner reference is left unchanged, and the flag is cleared even when the child was
        /// not in the list.
        /// </summary>
        public virtual void Remove(ISchDataObject argChild)
        {
            argChild.SetInContainer(false);
            objectList?.Remove(argChild);
        }
        /// <summary>
        /// The handle is destroyed before removal, while the owner is still set.
        /// </summary>
        public void RemoveEx(ISchDataObject argChild)
        {
            if (argChild.HandleNeeded())
            {
                argChild.DestroyHandle();
            }
            Remove(argChild);
        }
        /// <summary>
        /// Clears ownership but leaves the object in the list.
        /// </summary>
        public void ResetOwnershipFields(ISchDataObject argObj)
        {
            if (argObj.HandleNeeded())
            {
                argObj.DestroyHandle();
            }
            argObj.SetOwnerContainer(null);
            argObj.SetInContainer(false);
        }
        /// <summary>
        /// Child handles are destroyed explicitly as well, because a container's own DestroyHandle
        /// returns before reaching its children when its id is empty or global or it has no
        /// document. The in-container flag is kept.
        /// </summary>
        public void ResetOwnerContainerOnly(ISchDataObject argObj)
        {
            if (argObj.HandleNeeded()) argObj.DestroyHandle();

            if (argObj is SchDataContainer dataContainer) dataContainer.DestroyChildHandles();

            argObj.SetOwnerContainer(null);
        }
        public void SetGeneralField(int argValue)
        {
            generalField = argValue;
        }
        /// <summary>
        /// When the owner changes, the handle is destroyed before the switch and created after it,
        /// so registration follows the new owner. When the owner is already this container, only
        /// the fields are reassigned.
        /// </summary>
        public void SetOwnershipFields(ISchDataObject argObj)
        {
            if (!ReferenceEquals(argObj.GetOwnerContainer(), this))
            {
                if (argObj.HandleNeeded())
                {
                    argObj.DestroyHandle();
                }
                argObj.SetOwnerContainer(this);
                argObj.SetInContainer(true);
                if (argObj.HandleNeeded())
                {
                    argObj.CreateHandle();
                    return;
                }
            }
            else
            {
                argObj.SetOwnerContainer(this);
                argObj.SetInContainer(true);
            }
        }
        /// <summary>
        /// Same as SetOwnershipFields, but the in-container flag is left alone and nothing happens
        /// if this is already the owner.
        /// </summary>
        public void SetOwnerContainerOnly(ISchDataObject argObj)
        {
            if (!ReferenceEquals(argObj.GetOwnerContainer(), this))
            {
                if (argObj.HandleNeeded())
                {
                    argObj.DestroyHandle();
                }
                argObj.SetOwnerContainer(this);
                if (argObj.HandleNeeded())
                {
                    argObj.CreateHandle();
                }
            }
        }
        public void SetOwnerContainerForFieldObjects()
        {
            var processor = new SchDataSetOwnerProcessor(this);
            ProcessFieldObjects(processor, null);
        }
        /// <summary>
        /// Adds generalField to what the base class copies, and only when the destination is a
        /// container.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (!(argDataObject is ISchDataContainer container))
            {
                return;
            }
            container.SetGeneralField(generalField);
        }
        /// <summary>
        /// Callback used when this container acts as the processor for field objects.
        /// </summary>
        public void ProcessObject(ISchDataObject dataObject, ISchDataObjectFilter filter)
        {
            if (dataObject is SchDataContainer container)
            {
                FilterContainer(container, filter);
            }
        }
        /// <summary>
        /// Going through SetHandle means a handle registered under the old id is destroyed before
        /// the id is cleared.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            SetHandle(string.Empty);
        }
        /// <summary>
        /// Global handles are never registered in a document. The id may be replaced first (see
        /// RegenerateUniqueId) so the document entry is stored under the final id. Children are
        /// registered after the parent.
        /// </summary>
        public override void CreateHandle()
        {
            var uniqueId = GetUniqueId();
            if (SchDataUtils.IsGlobalHandle(uniqueId))
            {
                return;
            }
            if (GetDocument() is not SchDataDocument document)
            {
                return;
            }
            if (RegenerateUniqueId(document, ref uniqueId))
            {
                SetUniqueId(uniqueId);
            }
            document.AddObject(uniqueId, this);
            CreateChildHandles();
        }
        /// <summary>
        /// Mirrors CreateHandle, but empty ids are also skipped because nothing was registered for
        /// them.
        /// </summary>
        public override void DestroyHandle()
        {
            var uniqueId = GetUniqueId();
            if (string.IsNullOrEmpty(uniqueId) || SchDataUtils.IsGlobalHandle(uniqueId))
            {
                return;
            }
            if (GetDocument() is not SchDataDocument document)
            {
                return;
            }
            document.RemoveObject(uniqueId);
            DestroyChildHandles();
        }
        /// <summary>
        /// An empty or global id is returned as it is. A local id is combined with the document's
        /// id, and the result is empty when there is no document.
        /// </summary>
        public override string GetHandle()
        {
            var uniqueId = GetUniqueId();
            if (string.IsNullOrEmpty(uniqueId) || SchDataUtils.IsGlobalHandle(uniqueId))
            {
                return uniqueId;
            }
            var document = GetDocument();
            if (document == null)
            {
                return string.Empty;
            }
            return SchDataUtils.EncodeHandle(document.GetUniqueId(), uniqueId);
        }
        /// <summary>
        /// A null value counts as empty. An unchanged id returns early, so no destroy and recreate
        /// happens. The destroy step must run before SetUniqueId so the document entry under the
        /// old id is removed.
        /// </summary>
        public override void SetHandle(string argValue)
        {
            var str = argValue ?? string.Empty;
            if (GetUniqueId() == str)
            {
                return;
            }
            if (HandleNeeded())
            {
                DestroyHandle();
            }
            SetUniqueId(str);
            if (HandleNeeded())
            {
                CreateHandle();
            }
        }
        /// <summary>
        /// Searches direct parameter children only and returns the first name match, ignoring case,
        /// or null if there is none.
        /// </summary>
        public ISchDataParameter GetParameterByName(string argValue)
        {
            var schDataIterator = new SchDataIterator(this);
            schDataIterator.SetDepth(TLookupDepth.eLookupFirstLevel);
            schDataIterator.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
            foreach (var schDataObject in schDataIterator)
            {
                if (!(schDataObject is ISchDataParameter schDataParameter))
                {
                    continue;
                }
                if (string.Equals(schDataParameter.GetName(), argValue, StringComparison.OrdinalIgnoreCase))
                {
                    return schDataParameter;
                }
            }
            return null;
        }
        /// <summary>
        /// Each child is replicated and passed to the destination's Add, which sets the owner to
        /// the destination and the flag back to true. No handles are created for the copies.
        /// </summary>
        public override void CopyAdditionalFieldsTo(ISchDataObject destination)
        {
            base.CopyAdditionalFieldsTo(destination);
            if (destination is not ISchDataContainer container)
            {
                return;
            }
            if (objectList != null)
            {
                foreach (var schDataObject in objectList)
                {
                    var data = schDataObject.Replicate();
                    data.SetInContainer(false);
                    container.Add(data);
                }
            }
        }
        /// <summary>
        /// Each direct child container gets its running position (0, 1, 2…) before AddToListForSave
        /// sorts the list.
        /// </summary>
        protected virtual void FillChildrenListForSave(List<ISchDataContainer> list)
        {
            var num = 0;
            var schDataIterator = new SchDataIterator(this);
            schDataIterator.SetDepth(TLookupDepth.eLookupFirstLevel);
            foreach (var schDataObject in schDataIterator)
            {
                if (!(schDataObject is ISchDataContainer container))
                {
                    continue;
                }
                list.Add(container);
                container.SetOwnerIndexForSave(num);
                num++;
            }
        }
        /// <summary>
        /// An object is processed only if it passes both the standard and the custom filters.
        /// Descent happens always at all-levels depth, but at filtered-levels depth only when the
        /// standard filters pass, whatever the custom result.
        /// </summary>
        protected void FilterContainer(SchDataContainer container, ISchDataObjectFilter filter)
        {
            var flag = filter.FilterList.ObjectPassFilters(container);
            if (flag && filter.FilterList.ObjectPassCustomFilter(container))
            {
                filter.ProcessObject(container, filter);
            }
            if (filter.Depth == TLookupDepth.eLookupAllLevels || (filter.Depth == TLookupDepth.eLookupFilteredLevels && flag))
            {
                container.GetIteratedObjectList(filter);
            }
        }
        /// <summary>
        /// Only children of the concrete SchDataContainer type that need a handle are registered.
        /// Field objects follow through the create-handle processor.
        /// </summary>
        protected virtual void CreateChildHandles()
        {
            objectList?.ForEach(obj =>
            {
                if (obj is SchDataContainer schDataContainer && schDataContainer.HandleNeeded())
                {
                    schDataContainer.CreateHandle();
                }
            });
            CreateFieldObjectsHandles();
        }
        protected virtual void DestroyChildHandles()
        {
            objectList?.ForEach(obj =>
            {
                if (obj is SchDataContainer schDataContainer && schDataContainer.HandleNeeded())
                {
                    schDataContainer.DestroyHandle();
                }
            });
            DestroyFieldObjectsHandles();
        }
        /// <summary>
        /// A new id is generated when the id is empty or equals "$$$" (ignoring case). It is also
        /// generated during document loading when the id is already taken, for handled object ids
        /// or for a component inside a library document. The return value tells CreateHandle to
        /// store the new id.
        /// </summary>
        private bool RegenerateUniqueId(ISchDataDocument document, ref string uniqueId)
        {
            if (string.IsNullOrEmpty(uniqueId) ||
                string.Equals(uniqueId, "$$$", StringComparison.OrdinalIgnoreCase) ||
                ((SchDataUtils.IsHandledObjectId(GetObjectID()) ||
                  ((document.GetObjectID() == TObjectId.eSchLib) && (GetObjectID() == TObjectId.eSchComponent))) &&
                 document.GetIsLoading() &&
                 !document.IsIdUnique(uniqueId, this)))
            {
                uniqueId = document.GenerateUniqueId();
                return true;
            }
            return false;
        }
        protected void CreateFieldObjectsHandles()
        {
            var processor = GetCreateHandleProcessor();
            ProcessFieldObjects(processor, null);
        }
        protected void DestroyFieldObjectsHandles()
        {
            var processor = GetDestroyHandleProcessor();
            ProcessFieldObjects(processor, null);
        }

        /// <summary>
        /// `??=` builds the processor on first call and caches it in the field.
        /// </summary>
        private SchDataCreateHandleProcessor GetCreateHandleProcessor()
        {
            return createHandleProcessor ??= new SchDataCreateHandleProcessor();
        }
        
        private SchDataDestroyHandleProcessor GetDestroyHandleProcessor()
        {
            return destroyHandleProcessor ??= new SchDataDestroyHandleProcessor();
        }
    }
}
