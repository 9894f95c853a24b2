/*
 * An edit session layered over an IDataProvider. Changes are tracked per top-level SchematicObject
 * id as ChangeModel pairs of original and new object. Reads look first in the tracked changes,
 * then go through the child-to-parent map, and finally reach the provider. GetObject copies the
 * owning top-level object the first time a part of it is touched, while GetObjectR hands back the
 * provider's object without tracking it. StoreChanges commits by removing the old objects and
 * adding the new ones, and Cancel discards pending changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Core.Editor
{
    public partial class ModelEditHandler : IDataChangeProvider
    {
        /// <summary>
        /// Holds original objects of schematic.
        /// </summary>
        private readonly IDataProvider dataProvider;

        /// This dictionary holds objects which has been changed (original objects with changed properties) or added or deleted.
        /// Changed objects should be copy from the <see cref="dataProvider"/>.
        /// Added objects should not be contained in the <see cref="dataProvider"/>.
        /// Deleted objects are the same objects like the original in the <see cref="dataProvider"/>.
        private readonly ConcurrentDictionary<Layer2Id, ChangeModel<SchematicObject>> changedObjects =
            new ConcurrentDictionary<Layer2Id, ChangeModel<SchematicObject>>();

        /// <summary>
        /// registerAutoConnectObject may be omitted, but it must be supplied if
        /// RegisterAutoConnectObjectId will be called, since that method invokes it directly.
        /// </summary>
        public ModelEditHandler(IDataProvider dataProvider, IIdGenerator idGenerator, Func<Layer2Id, bool> registerAutoConnectObject = null)
        {
            this.dataProvider = dataProvider;
            this.IdGenerator = idGenerator;
            this.registerAutoConnectObject = registerAutoConnectObject;
        }

        /// <summary>
        /// Used so that when modifying a part of a complex object
        /// like a pin or a junction, we can determine the id
        /// of the parent object.
        /// </summary>
        private readonly Dictionary<Layer2Id, Layer2Id> childToParent = new Dictionary<Layer2Id, Layer2Id>();
        public IIdGenerator IdGenerator { get; }
        private readonly Func<Layer2Id, bool> registerAutoConnectObject;

        /// <summary>
        /// Lookups go in order: a tracked object, then a part of a tracked parent, then the
        /// provider. A part found in the provider is resolved by walking OwnerObject up to its
        /// top-level SchematicObject, because only top-level ids are tracked.
        /// </summary>
        private CoreObject GetObjectInternal(Layer2Id id, bool makeCopy)
        {
            if (changedObjects.TryGetValue(id, out var change))
            {
                return change.NewObject;
            }

            // The parent is fetched through GetObject, so this path can copy and track the parent
            // even during a read-only lookup.
            if (childToParent.TryGetValue(id, out var parentId))
            {
                return (GetObject(parentId) as IComplexObject<CoreObject>)?.GetObject(id);
            }

            var result = dataProvider.GetCoreObject(id);

            if (result is null)
            {
                return null;
            }

            var returnObject = result;

            while (result is not SchematicObject)
            {
                result = result.OwnerObject;
            }

            // The parent is already being edited, so the part is taken from the parent's new copy
            // rather than from the provider's original.
            if (changedObjects.TryGetValue(result.Id, out change))
            {
                return ((IComplexObject<CoreObject>)change.NewObject).GetObject(id);
            }

            // For read-only lookups the provider's own object is returned. Edits made to it would
            // bypass change tracking.
            if (!makeCopy)
            {
                return returnObject;
            }

            // The whole top-level object is copied and tracked, and then the requested part is
            // taken from that copy. For example, asking for pin P of component C copies C, tracks
            // the copy under C's id and returns P from it.
            var schematicObject = SchematicUtils.MakeCopy((SchematicObject)result);
            AddOrUpdateObject(schematicObject);

            if (schematicObject.Id == id)
            {
                return schematicObject;
            }

            return ((IComplexObject<CoreObject>)schematicObject).GetObject(id);
        }

        public CoreObject GetObjectR(Layer2Id id)
        {
            return GetObjectInternal(id, false);
        }

        public CoreObject GetObject(Layer2Id id)
        {
            return GetObjectInternal(id, true);
        }

        /// <summary>
        /// On first registration, the provider's current object is paired with the new one as the
        /// original. Later calls only replace the new object. The object's parts are then mapped to
        /// its id.
        /// </summary>
        public void AddOrUpdateObject(SchematicObject obj)
        {
            if (changedObjects.TryGetValue(obj.Id, out var change))
            {
                change.Set(obj);
            }
            else
            {
                changedObjects.TryAdd(obj.Id, new ChangeModel<SchematicObject>(dataProvider.GetObject(obj.Id), obj));
            }
            CollectSubObjects(obj);
        }

        private void CollectSubObjects(SchematicObject obj)
        {
            if (obj is IComplexObject<CoreObject> complexObject)
            {
                foreach (var subObject in complexObject.GetObjects())
                {
                    childToParent[subObject.Id] = obj.Id;
                }
            }
        }

        /// <summary>
        /// An object that was added and is then deleted is simply forgotten. A tracked original is
        /// marked as deleted. An untracked id is recorded as deleted only when it resolves to a
        /// top-level SchematicObject, so parts and unknown ids are ignored.
        /// </summary>
        public void DeleteObject(Layer2Id id)
        {
            if (changedObjects.TryGetValue(id, out var change))
            {
                if (change.IsAdded)
                {
                    changedObjects.TryRemove(id, out _);
                }
                else
                {
                    change.SetDeleted();
                }
                return;
            }

            if (GetObjectR(id) is SchematicObject obj)
            {
                changedObjects[id] = ChangeModel<SchematicObject>.DeletedModel(obj);
            }
        }

        /// <summary>
        /// Dropping the entry and then calling GetObject starts a fresh tracked copy of the
        /// provider's object. Null is returned when the id was not tracked.
        /// </summary>
        public CoreObject RestoreOriginal(Layer2Id id)
        {
            if (changedObjects.TryRemove(id, out _))
            {
                return GetObject(id);
            }
            return null;
        }

        public IEnumerable<ChangeModel<SchematicObject>> GetChanges()
        {
            return changedObjects.Values;
        }

        /// <summary>
        /// Evaluated lazily, and each change whose type matches is rewrapped as a new
        /// ChangeModel&lt;T&gt;.
        /// </summary>
        public IEnumerable<ChangeModel<T>> GetChanges<T>() where T : SchematicObject
        {
            foreach (var change in changedObjects.Values)
            {
                if (change.Is<T>())
                {
                    yield return new ChangeModel<T>(change.OrgObject as T, change.NewObject as T);
                }
            }
        }

        public IEnumerable<ChangeModel<T>> GetChanges<T>(Func<ChangeModel<SchematicObject>, bool> predicate) where T : SchematicObject
        {
            foreach (var change in changedObjects.Values)
            {
                if (change.Is<T>() && predicate(change))
                {
                    yield return new ChangeModel<T>(change.OrgObject as T, change.NewObject as T);
                }
            }
        }

        public IEnumerable<ChangeModel<SchematicObject>> GetChanges(Func<ChangeModel<SchematicObject>, bool> predicate)
        {
            return changedObjects.Values.Where(predicate);
        }

        /// <summary>
        /// Removal runs before adding so that a changed object's id is freed before its new version
        /// goes in. Deleted objects are only removed, and added objects are only added. For
        /// example, with A changed, B added and C deleted, A and C are removed, A' and B are added,
        /// and all three ids are returned.
        /// </summary>
        public List<Layer2Id> StoreChanges()
        {
            foreach (var change in GetChanges(change => !change.IsAdded))
            {
                dataProvider.RemoveObject(change.Id);
            }

            foreach (var change in GetChanges(change => !change.IsDeleted))
            {
                dataProvider.AddObject(change.NewObject);
            }

            var changedLayer2Ids = changedObjects.Keys.ToList();
            changedObjects.Clear();
            return changedLayer2Ids;
        }

        public void Cancel()
        {
            changedObjects.Clear();
        }

        /// <summary>
        /// Reads the provider directly and ignores any pending changes.
        /// </summary>
        public CoreObject GetObjectOriginal(Layer2Id id)
        {
            return dataProvider.GetCoreObject(id);
        }

        public CoreObject GetObjectCurrent(Layer2Id id)
        {
            return GetObjectR(id);
        }

        public void RegisterAutoConnectObjectId(Layer2Id objId)
        {
            registerAutoConnectObject(objId);
        }

        public int GetConnectivityTolerance()
        {
            return dataProvider.GetConnectivityTolerance();
        }
    }
}
