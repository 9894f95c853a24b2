/*
 * An abstract engine-side container wraps a SchDataContainer and forwards list operations such as
 * add, remove, insert, move, count and clear to it, translating each engine object to its
 * DataObject. The way back from a data object to its engine wrapper is GetOwner, which
 * GetOwnerByDataObject uses when iterating, resetting ids or incrementing strings. Subclasses can
 * expose extra field objects through GetFieldObjects and HasFieldObjects, which are visited after
 * the ordinary children. Removing a child records its former index on the child, and adding a
 * child sets that index to -1.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Objects;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using SCHInterfaces;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects;

public abstract class SchContainer : SchIdentifiedObject, Interfaces.IContainer
{
    protected SchDataContainer DataObject { get; private set; }


    //Methods
    
    protected SchContainer(SchDataContainer dataObject) : base(dataObject)
    {
        // When the argument is null, the base class's data object is used if it is a
        // SchDataContainer; otherwise DataObject stays null.
        DataObject = dataObject ?? base.DataObject as SchDataContainer;
    }

    protected void SetDataObject(SchDataContainer dataObject)
    {
        // Setting both the base and this typed property keeps the two pointing at the same
        // container.
        base.SetDataObject(dataObject);
        DataObject = dataObject;
    }

    private void AddObject(SchContainedObject obj)
    {
        DataObject.AddEx(obj.DataObject);
        // After an add, the child's stored deletion index is set to -1; RemoveObject later
        // replaces it with the real position.
        obj.SetIndexAtDeletion(-1);
    }

    protected void RemoveObject(SchContainedObject obj)
    {
        // The index must be read before RemoveEx, because once removed the child has no position
        // in the list.
        obj.SetIndexAtDeletion(IndexOf(obj));
        DataObject.RemoveEx(obj.DataObject);
    }

    public int IndexOfObject(SchContainedObject obj)
    {
        return IndexOf(obj);
    }

    protected SchContainedObject GetObject(int index)
    {
        return GetOwnerByDataObject(DataObject.GetAt(index));
    }

    protected int IndexOf(SchContainedObject obj)
    {
        return DataObject.IndexOf(obj.DataObject);
    }

    protected void Remove(SchContainedObject obj)
    {
        DataObject.Remove(obj.DataObject);
    }

    private void SetOwnershipFields(SchContainedObject g)
    {
        DataObject.SetOwnershipFields(g.DataObject);
    }

    protected void ResetOwnershipFields(SchContainedObject g)
    {
        DataObject.ResetOwnershipFields(g.DataObject);
    }

    public void SetOwnerContainerOnly(ISchDataObject g)
    {
        DataObject.SetOwnerContainerOnly(g);
    }

    protected void ResetOwnerContainerOnly(ISchDataObject g)
    {
        DataObject.ResetOwnerContainerOnly(g);
    }

    protected virtual void GetFieldObjects(ICollection<SchBasicContainer> list)
    {
    }

    protected virtual bool HasFieldObjects()
    {
        return false;
    }

    public ISchDataContainer GetDataContainer()
    {
        return DataObject;
    }

    public void AddContainedObject(IBasicContainer obj)
    {
        AddObject((SchContainedObject)obj);
    }

    public void RemoveContainedObject(IBasicContainer obj)
    {
        RemoveObject((SchContainedObject)obj);
    }

    public void InsertObjectAt(IBasicContainer obj, int i)
    {
        // Positions 0 through Count are accepted, and Count appends. With 3 children, i = 3
        // appends and i = 4 returns without inserting. Negative values are not checked here.
        if (i > DataObject.Count())
        {
            return;
        }

        // Unlike AddContainedObject, this path requires a SchContainer, so the cast throws
        // InvalidCastException for any other type.
        var obj2 = (SchContainer)obj;
        DataObject.Insert(obj2.DataObject, i);
        SetOwnershipFields(obj2);
        // The handle is created only after the child is inserted and its ownership fields are set.
        if (obj2.HandleNeeded())
        {
            obj2.CreateHandle();
        }
    }

    public void FreeAllContainedObjects()
    {
        DataObject.Clear();
    }

    protected void FreeContainedObjects(TObjectSet objSet)
    {
        var i = 0;
        // i advances only when nothing was removed, because a removal shifts the next element into
        // slot i. With A, B, C and A and B in the set, A and B are both removed at i = 0, then C
        // is kept and i becomes 1.
        while (i < DataObject.Count())
        {
            var at = DataObject.GetAt(i);
            if (objSet.ContainsValue(at.GetObjectID()))
            {
                DataObject.Remove(at);
                continue;
            }

            i++;
        }
    }

    public void DeleteAll()
    {
        DataObject.Clear();
    }

    public int ObjectsCount()
    {
        return DataObject.Count();
    }

    public int ObjectsCount_AllLevels()
    {
        return DataObject.CountAllLevels();
    }

    public void MoveObjectToIndex(IBasicContainer obj, int index)
    {
        // These move methods do nothing when an argument is not a SchContainedObject.
        if (obj is SchContainedObject schContainedObject)
        {
            DataObject.MoveObjectToIndex(schContainedObject.DataObject, index);
        }
    }

    public void MoveObjectToEnd(IBasicContainer obj)
    {
        if (obj is SchContainedObject schContainedObject)
        {
            DataObject.MoveObjectToEnd(schContainedObject.DataObject);
        }
    }

    public void MoveObjectToBeginning(IBasicContainer obj)
    {
        if (obj is SchContainedObject schContainedObject)
        {
            DataObject.MoveObjectToBeginning(schContainedObject.DataObject);
        }
    }

    public void MoveObjectBehindReference(IBasicContainer objectToMove, IBasicContainer referenceObject)
    {
        if (objectToMove is SchContainedObject schContainedObject && referenceObject is SchContainedObject schContainedObject2)
        {
            DataObject.MoveObjectBehindReference(schContainedObject.DataObject, schContainedObject2.DataObject);
        }
    }

    public void MoveObjectBeforeReference(IBasicContainer objectToMove, IBasicContainer referenceObject)
    {
        if (objectToMove is SchContainedObject schContainedObject && referenceObject is SchContainedObject schContainedObject2)
        {
            DataObject.MoveObjectBeforeReference(schContainedObject.DataObject, schContainedObject2.DataObject);
        }
    }

    public void SetOwnerContainerForFieldObjects()
    {
        DataObject.SetOwnerContainerForFieldObjects();
    }

    public void GetIteratedObjects(TIterationDepth iterationDepth, ISafeInterfaceList list)
    {
        // Only the two all-objects depths recurse into each added entry. Any other depth lists
        // direct children and field objects without descending.
        bool iterateAllLevels = (iterationDepth == TIterationDepth.eIterateSchAllObjects || iterationDepth == TIterationDepth.eIterateSchAllObjectsImplicit);

        void AddToList(IBasicContainer basicContainer)
        {
            list.Add_ISafeInterfaceList(basicContainer);
            if (iterateAllLevels)
            {   
                basicContainer.GetIteratedObjects(iterationDepth, list);
            }
        };

        int num = DataObject.Count();
        for (int i = 0; i < num; i++)
        {
            // Children whose data object has no SchBasicContainer owner are left out of the list.
            var schBasicContainer = GetOwnerByDataObject(DataObject.GetAt(i));
            if (schBasicContainer != null)
            {
                AddToList(schBasicContainer);
            }
        }

        var list2 = new List<SchBasicContainer>();
        
        // Field objects are appended after all direct children, and null entries are skipped.
        // HasFieldObjects is not consulted here.
        GetFieldObjects(list2);

        foreach (var g in list2)
        {
            if (g != null)
            {
                AddToList(g);
            }
        }
    }

    protected void OutputDebug(string s)
    {
    }

    public virtual void ExportToDebug()
    {
        OutputDebug(
            $"{GetState_ObjectIdString()} {GetState_IdentifierString()} accessible: {DataObject.GetIsAccessible()} objectscount: {ObjectsCount()}");
    }

    protected SchBasicContainer GetOwnerByDataObject(ISchDataObject dataObject)
    {
        // Returns null when the data object is null or its owner is not a SchBasicContainer.
        if (dataObject?.GetOwner() is SchBasicContainer result)
        {
            return result;
        }

        return null;
    }

    public override void ResetUniqueIds()
    {
        // Ids are reset on each direct child first. Field objects are reset afterwards, and only
        // when HasFieldObjects returns true.
        int num = DataObject.Count();
        for (int i = 0; i < num; i++)
        {
            var schBasicContainer = GetOwnerByDataObject(DataObject.GetAt(i));
            schBasicContainer.ResetUniqueIds();
        }

        if (HasFieldObjects())
        {
            var list = new List<SchBasicContainer>();
        
            GetFieldObjects(list);

            foreach (var schBasicContainer in list)
            {
                schBasicContainer.ResetUniqueIds();
            }
        }
    }

    public override void IncrementString(string incStringA, string incStringB, bool removeLeadingZero)
    {
        // Only direct children are passed the increment strings; field objects are not visited
        // here.
        int num = DataObject.Count();
        for (int i = 0; i < num; i++)
        {
            var schBasicContainer = GetOwnerByDataObject(DataObject.GetAt(i));
            schBasicContainer.IncrementString(incStringA, incStringB, removeLeadingZero);
        }
    }
}
