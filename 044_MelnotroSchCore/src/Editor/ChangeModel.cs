/*
 * Records one object's edit as an original and new pair. A null original marks an addition, a null
 * new object marks a deletion, and both set marks an update. Set replaces the pending version and
 * SetDeleted turns the record into a deletion. Id, Is and GetObject read the new object when
 * present and fall back to the original.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Editor
{
    public class ChangeModel<T> where T: SchematicObject
    {
        public T OrgObject { get; }

        public T NewObject { get; private set; }

        public ChangeModel(T orgObject, T newObject)
        {
            OrgObject = orgObject;
            NewObject = newObject;
        }

        public static ChangeModel<T1> AddedModel<T1>(T1 newObject) where T1 : SchematicObject
        {
            return new ChangeModel<T1>(null, newObject);
        }

        public static ChangeModel<T1> DeletedModel<T1>(T1 orgObject) where T1: SchematicObject
        {
            return new ChangeModel<T1>(orgObject, null);
        }

        public bool IsAdded => OrgObject == null;

        public bool IsDeleted => NewObject == null;

        public bool IsUpdated => (OrgObject != null) && (NewObject != null);

        public Layer2Id Id => NewObject != null ? NewObject.Id : OrgObject.Id;

        public void Set(T obj)
        {
            NewObject = obj;
        }

        public void SetDeleted()
        {
            NewObject = null;
        }

        /// <summary>
        /// A deleted record is classified by its original type: NewObject is null, and an "is" test
        /// on null is false.
        /// </summary>
        internal bool Is<T1>() where T1 : SchematicObject
        {
            if (IsDeleted)
            {
                return OrgObject is T1;
            }
            return NewObject is T1;
        }

        public T GetObject()
        {
            return NewObject ?? OrgObject;
        }
    }
}
