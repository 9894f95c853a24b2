/*
 * Keeps a component's children in two lists: the full ordered list held by a
 * SchDataMultiComponentDefinition, and partIdObjectList, the subset that belongs to the current
 * part. A child belongs when its owner part id is -1, 0 or equal to the current part id. Each
 * mutating method changes the definition first and then mirrors the change into the subset,
 * placing subset entries by their index in the full list so both keep the same relative order.
 * SetCurrentPartID rebuilds the subset from the full list. GetIteratedObjectList walks the subset
 * when the filter targets the current part, and the full list otherwise.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator.Filters;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using Rt_Schematic;


namespace Melnotro.Sch.DataModel.Objects
{
    public sealed class SchDataMultiComponent : SchDataComponent
    {
        /// <summary>
        /// GetOwnerPartId also yields -1 for children that are not graphical objects, and
        /// BelongsToThisSubPart counts -1 as belonging to every part.
        /// </summary>
        private const int IgnorePartId = -1;

        /// <summary>
        /// Owner part id 0 is treated by BelongsToThisSubPart as shared by all parts.
        /// </summary>
        private const int CommonPartId = 0;

        /// <summary>
        /// Holds every child in order; Count, GetAt and IndexOf read only this list, never the
        /// subset.
        /// </summary>
        private readonly SchDataMultiComponentDefinition definition = new SchDataMultiComponentDefinition();

        /// <summary>
        /// Children of the current part, in full-list order; null until a matching child arrives,
        /// and reset to null by SetCurrentPartID when no child matches.
        /// </summary>
        private List<ISchDataObject> partIdObjectList;

        public SchDataMultiComponent(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        /// <summary>
        /// Base.Count and base.GetAt read the base storage, while the overridden Add puts each
        /// child into the definition and takes ownership of it; base.Clear then empties the base
        /// storage so the children are held only here.
        /// </summary>
        public SchDataMultiComponent(SchDataComponent dataComponent) : base(dataComponent)
        {
            for (int i = 0; i < base.Count(); i++)
            {
                this.Add(base.GetAt(i));
            }

            base.Clear();
        }

        /// <summary>
        /// The copy starts with a null owner and the same object id; CopyAdditionalFieldsTo fills
        /// it with replicated children.
        /// </summary>
        public override ISchDataObject Replicate()
        {
            SchDataMultiComponent schDataMultiComponent = new SchDataMultiComponent((ISch_BasicContainer) null, this.GetObjectID());
            this.CopyFieldsTo(schDataMultiComponent);
            this.CopyAdditionalFieldsTo(schDataMultiComponent);
            return schDataMultiComponent;
        }

        /// <summary>
        /// With current part 2, a child whose owner part is 3 goes only into the definition, while
        /// one with part 0 or 2 is also appended to the subset, which is created on first need.
        /// </summary>
        public override void Add(ISchDataObject argChild)
        {
            this.definition.Add(argChild);
            argChild.SetOwnerContainer((ISchDataObject) this);
            argChild.SetInContainer(true);
            if (this.BelongsToThisSubPart(argChild))
            {
                if (this.partIdObjectList == null)
                {
                    this.partIdObjectList = new List<ISchDataObject>();
                }

                this.partIdObjectList.Add(argChild);
            }
        }

        public override int Count()
        {
            // Returns 0 when no child has been added yet, because the definition creates its list
            // lazily.
            return this.definition.ObjectList?.Count ?? 0;
        }

        /// <summary>
        /// Only container children count, each as 1 plus its own CountAllLevels; two containers
        /// reporting 3 and 0 give 1+3 + 1+0 = 5, and non-container children add nothing.
        /// </summary>
        public override int CountAllLevels()
        {
            int num = 0;
            if (this.definition.ObjectList != null)
            {
                foreach (ISchDataObject item in this.definition.ObjectList)
                {
                    if (item is ISchDataContainer schDataContainer)
                    {
                        num += 1 + schDataContainer.CountAllLevels();
                    }
                }
            }

            return num;
        }

        public override ISchDataObject GetAt(int argIndex)
        {
            // Returns null when no list exists yet; an index outside a list that does exist throws
            // from the List indexer.
            return this.definition.ObjectList?[argIndex];
        }

        public override void Clear()
        {
            this.definition.Clear();
            this.partIdObjectList?.Clear();
        }

        /// <summary>
        /// The subset is used when the filter asks for current-part primitives, or names a part id
        /// equal to the current part; any other filter walks the full list.
        /// </summary>
        public override void GetIteratedObjectList(ISchDataObjectFilter filter)
        {
            SchDataIteratorFilterList filterList = filter.FilterList;
            if (filterList.ContainsCurrentPartPrimitivesFilter() ||
                (filterList.ContainsPartPrimitivesFilter(out int partId) && partId == this.GetCurrentPartID()))
            {
                this.GetIteratedObjectListInternal(this.partIdObjectList, filter);
            }
            else
            {
                this.GetIteratedObjectListInternal(this.definition.ObjectList, filter);
            }
        }

        public override int IndexOf(ISchDataObject argChild)
        {
            // Returns -1 unless the child is flagged as in a container and its owner is this
            // instance by reference, so a child removed through Remove is no longer found.
            if (argChild.GetInContainer() && ReferenceEquals(argChild.GetOwnerContainer(), this))
            {
                return this.definition.IndexOf(argChild);
            }

            return -1;
        }

        public override void Insert(ISchDataObject argChild, int argIndex)
        {
            // The definition ignores the insert when it has no list yet; the subset is then not
            // created either, so InsertInternal does nothing.
            this.definition.Insert(argIndex, argChild);
            if (this.BelongsToThisSubPart(argChild))
            {
                this.InitPartIdObjectListIfNecessary();
                this.InsertInternal(argChild, argIndex);
            }
        }

        public override void MoveObjectBeforeReference(ISchDataObject argObj, ISchDataObject argRef)
        {
            // After the definition move, the subset entry is repositioned at the object's new
            // full-list index.
            this.definition.MoveObjectBeforeReference(argObj, argRef);
            if (this.BelongsToThisSubPart(argObj))
            {
                this.MoveObjectWithReferenceTo(argObj, argRef);
            }
        }

        public override void MoveObjectBehindReference(ISchDataObject argObj, ISchDataObject argRef)
        {
            this.definition.MoveObjectBehindReference(argObj, argRef);
            if (this.BelongsToThisSubPart(argObj))
            {
                this.MoveObjectWithReferenceTo(argObj, argRef);
            }
        }

        public override void MoveObjectToBeginning(ISchDataObject argObj)
        {
            // The object is now first in the full list, so moving it to the front of the subset
            // keeps both orders in step.
            this.definition.MoveObjectToBeginning(argObj);
            if (this.BelongsToThisSubPart(argObj))
            {
                this.InitPartIdObjectListIfNecessary();
                if (this.partIdObjectList != null)
                {
                    this.partIdObjectList.Remove(argObj);
                    this.partIdObjectList.Insert(0, argObj);
                }
            }
        }

        public override void MoveObjectToEnd(ISchDataObject argObj)
        {
            this.definition.MoveObjectToEnd(argObj);
            if (this.BelongsToThisSubPart(argObj))
            {
                this.InitPartIdObjectListIfNecessary();
                if (this.partIdObjectList != null)
                {
                    this.partIdObjectList.Remove(argObj);
                    this.partIdObjectList.Add(argObj);
                }
            }
        }

        public override void MoveObjectToIndex(ISchDataObject argObj, int argIdx)
        {
            // The definition removes and reinserts, so the index refers to the position after
            // removal; MoveObjectToIndexInternal then places the subset entry by that index.
            this.definition.MoveObjectToIndex(argIdx, argObj);
            if (this.BelongsToThisSubPart(argObj))
            {
                this.InitPartIdObjectListIfNecessary();
                this.MoveObjectToIndexInternal(argObj, argIdx);
            }
        }

        public override void MoveObjectsOfTypesToFront(HashSet<TObjectId> ids)
        {
            this.definition.MoveObjectsOfTypesToFront(ids);
            // The subset is reordered with the same helper so its order keeps matching the full
            // list.
            SchContainerUtils.MoveObjectsOfTypesToFront(this.partIdObjectList, ids);
        }

        public override void Remove(ISchDataObject argChild)
        {
            // The in-container flag is cleared before removal, which makes IndexOf return -1 for
            // this child; the owner container is left as it was.
            argChild.SetInContainer(false);
            this.definition.Remove(argChild);
            if (this.BelongsToThisSubPart(argChild))
            {
                this.partIdObjectList?.Remove(argChild);
            }
        }

        public override void CopyAdditionalFieldsTo(ISchDataObject destination)
        {
            base.CopyAdditionalFieldsTo(destination);
            // Each child is replicated, and Add makes the destination the owner of the copy.
            if (destination is SchDataMultiComponent schDataMultiComponent && this.definition.ObjectList != null)
            {
                foreach (ISchDataObject item in this.definition.ObjectList)
                {
                    schDataMultiComponent.Add(item.Replicate());
                }
            }
        }

        /// <summary>
        /// Handles are created only for children that are SchDataContainer instances and report
        /// HandleNeeded, then for the component's field objects.
        /// </summary>
        protected override void CreateChildHandles()
        {
            if (this.definition.ObjectList != null)
            {
                foreach (ISchDataObject item in this.definition.ObjectList)
                {
                    if (item is SchDataContainer schDataContainer && schDataContainer.HandleNeeded())
                    {
                        schDataContainer.CreateHandle();
                    }
                }
            }

            this.CreateFieldObjectsHandles();
        }

        /// <summary>
        /// Mirrors CreateChildHandles: the same children are selected, and the field objects are
        /// handled last.
        /// </summary>
        protected override void DestroyChildHandles()
        {
            if (this.definition.ObjectList != null)
            {
                foreach (ISchDataObject item in this.definition.ObjectList)
                {
                    if (item is SchDataContainer schDataContainer && schDataContainer.HandleNeeded())
                    {
                        schDataContainer.DestroyHandle();
                    }
                }
            }

            this.DestroyFieldObjectsHandles();
        }

        public override void SetCurrentPartID(int argValue)
        {
            // The old id is saved so the subset is rebuilt only when the id really changes.
            int currentPartID = this.GetCurrentPartID();
            base.SetCurrentPartID(argValue);
            if (currentPartID != this.GetCurrentPartID())
            {
                // The subset is rebuilt in full-list order; with no matching child it ends as null
                // rather than as an empty list.
                this.partIdObjectList?.Clear();
                if (this.definition.ObjectList != null)
                {
                    foreach (ISchDataObject item in this.definition.ObjectList)
                    {
                        if (this.BelongsToThisSubPart(item))
                        {
                            if (this.partIdObjectList == null)
                            {
                                this.partIdObjectList = new List<ISchDataObject>();
                            }

                            this.partIdObjectList.Add(item);
                        }
                    }
                }

                if (this.partIdObjectList != null && this.partIdObjectList.Count == 0)
                {
                    this.partIdObjectList = null;
                }
            }
        }

        /// <summary>
        /// With current part 2, children with owner part 2, 0 or -1 return true and a child with
        /// owner part 3 returns false.
        /// </summary>
        private bool BelongsToThisSubPart(ISchDataObject childObj)
        {
            int ownerPartId = this.GetOwnerPartId(childObj);
            if (ownerPartId != -1 && ownerPartId != 0)
            {
                return ownerPartId == this.GetCurrentPartID();
            }

            return true;
        }

        private int GetOwnerPartId(ISchDataObject childObj)
        {
            if (childObj is ISchDataGraphicalObject schDataGraphicalObject)
            {
                return schDataGraphicalObject.GetOwnerPartId();
            }

            return -1;
        }

        /// <summary>
        /// Only container children are passed to FilterContainer; the component's field objects are
        /// processed afterwards even when the list is null.
        /// </summary>
        private void GetIteratedObjectListInternal(IReadOnlyList<ISchDataObject> objectList,
            ISchDataObjectFilter filter)
        {
            if (objectList != null)
            {
                foreach (ISchDataObject item in objectList)
                {
                    if (item is SchDataContainer container)
                    {
                        this.FilterContainer(container, filter);
                    }
                }
            }

            this.ProcessFieldObjects(this, filter);
        }

        /// <summary>
        /// The subset is created empty only when the definition already has a list, so it never
        /// exists while the full list does not.
        /// </summary>
        private void InitPartIdObjectListIfNecessary()
        {
            if (this.partIdObjectList == null)
            {
                if (this.definition.ObjectList != null)
                {
                    this.partIdObjectList = new List<ISchDataObject>();
                }
            }
        }

        /// <summary>
        /// Does nothing when the reference or the moved object is missing from the full list;
        /// otherwise the subset entry is placed at the object's new full-list index.
        /// </summary>
        private void MoveObjectWithReferenceTo(ISchDataObject childObj, ISchDataObject childObjToReferTo)
        {
            if (this.definition.IndexOf(childObjToReferTo) != -1)
            {
                int num = this.definition.IndexOf(childObj);
                if (num != -1)
                {
                    if (this.partIdObjectList == null)
                    {
                        this.partIdObjectList = new List<ISchDataObject>();
                    }

                    this.MoveObjectToIndexInternal(childObj, num);
                }
            }
        }

        private void MoveObjectToIndexInternal(ISchDataObject childObj, int index)
        {
            // Removing first stops InsertInternal from comparing the object against its own old
            // entry.
            this.partIdObjectList?.Remove(childObj);
            this.InsertInternal(childObj, index);
        }

        /// <summary>
        /// Inserts before the first subset entry whose full-list index is at least index, or
        /// appends. With full list [A, C, X, B] after X went in at 2 and subset [A, B], A sits at 0
        /// and B at 3, so X lands before B, giving [A, X, B].
        /// </summary>
        private void InsertInternal(ISchDataObject childObj, int index)
        {
            if (this.partIdObjectList != null)
            {
                for (int i = 0; i < this.partIdObjectList.Count; i++)
                {
                    if (this.definition.IndexOf(this.partIdObjectList[i]) >= index)
                    {
                        this.partIdObjectList.Insert(i, childObj);
                        return;
                    }
                }

                this.partIdObjectList.Add(childObj);
            }
        }
    }
}
