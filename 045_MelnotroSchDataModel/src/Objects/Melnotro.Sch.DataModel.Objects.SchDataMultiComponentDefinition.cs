/*
 * Holds the full ordered child list of a multi-part component, created on the first Add. Every
 * other member does nothing, or returns -1 from IndexOf, while no list exists, so an Insert or
 * move before any Add has no effect.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataMultiComponentDefinition
    {
        private List<ISchDataObject> objectList;

        /// <summary>
        /// A read-only view that is null until the first Add.
        /// </summary>
        public IReadOnlyList<ISchDataObject> ObjectList
        {
            get { return this.objectList; }
        }

        public void Add(ISchDataObject obj)
        {
            if (this.objectList == null)
            {
                this.objectList = new List<ISchDataObject>();
            }

            this.objectList.Add(obj);
        }

        public void Insert(int index, ISchDataObject obj)
        {
            this.objectList?.Insert(index, obj);
        }

        /// <summary>
        /// Removes the object and then reinserts it, so index is a position in the list without the
        /// object.
        /// </summary>
        public void MoveObjectToIndex(int index, ISchDataObject obj)
        {
            if (this.objectList != null)
            {
                this.objectList.Remove(obj);
                this.objectList.Insert(index, obj);
            }
        }

        public void MoveObjectToBeginning(ISchDataObject obj)
        {
            if (this.objectList != null)
            {
                this.objectList.Remove(obj);
                this.objectList.Insert(0, obj);
            }
        }

        public void MoveObjectToEnd(ISchDataObject obj)
        {
            if (this.objectList != null)
            {
                this.objectList.Remove(obj);
                this.objectList.Add(obj);
            }
        }

        public void MoveObjectBeforeReference(ISchDataObject obj, ISchDataObject referenceObj)
        {
            if (this.objectList != null)
            {
                // The reference index is read before the removal and shifted down by one when the
                // moved object was in front of the reference.
                int num = this.objectList.IndexOf(referenceObj);
                int pos = this.objectList.IndexOf(obj);
                // An object that is not in the list makes Remove return false, and nothing moves.
                if (num != -1 && this.objectList.Remove(obj))
                {
                    this.objectList.Insert(pos < num ? num - 1 : num, obj);
                }
            }
        }

        /// <summary>
        /// The same shift as in MoveObjectBeforeReference plus one. With [A, B, C, D], moving A
        /// behind C gives num 2 and pos 0, the removal leaves [B, C, D], and the insert at 1 + 1 =
        /// 2 yields [B, C, A, D].
        /// </summary>
        public void MoveObjectBehindReference(ISchDataObject obj, ISchDataObject referenceObj)
        {
            if (this.objectList != null)
            {
                int num = this.objectList.IndexOf(referenceObj);
                int pos = this.objectList.IndexOf(obj);
                if (num != -1 && this.objectList.Remove(obj))
                {
                    this.objectList.Insert((pos < num ? num - 1 : num) + 1, obj);
                }
            }
        }

        public void MoveObjectsOfTypesToFront(HashSet<TObjectId> ids)
        {
            SchContainerUtils.MoveObjectsOfTypesToFront(this.objectList, ids);
        }

        public void Remove(ISchDataObject obj)
        {
            this.objectList?.Remove(obj);
        }

        public void Clear()
        {
            this.objectList?.Clear();
        }

        /// <summary>
        /// Returns -1 both when the object is absent and when no list has been created.
        /// </summary>
        public int IndexOf(ISchDataObject obj)
        {
            return this.objectList?.IndexOf(obj) ?? -1;
        }
    }
}
