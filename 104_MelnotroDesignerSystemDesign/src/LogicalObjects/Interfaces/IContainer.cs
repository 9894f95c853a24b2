/*
 * Two container contracts for logical objects. One is untyped, with add, remove and get methods.
 * The generic one is constrained to BaseLogicalObject and adds AddRange and an Items property.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces {
    public interface IContainer {
        void AddItem ( BaseLogicalObject item );
        void RemoveItem ( BaseLogicalObject item );  
        IEnumerable<BaseLogicalObject> GetItems ();	
    }

    public interface IContainer<TItem> 
        where TItem : BaseLogicalObject
    {
        void AddItem(TItem item);
        void RemoveItem(TItem item);
        void AddRange(IEnumerable<TItem> items);
        IEnumerable<TItem> Items { get; }	
    }
}
