/*
 * Snapshot of a DrawingToolsBuilder: the items it created, deleted and saved, plus each saved
 * item's stored original state. The lists and the state dictionary are copied at construction, so
 * later builder changes do not alter them, though the items themselves are shared. The
 * original-state accessors cast the stored object to a property set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    using System.Linq;
    using Implementation;
    using Melnotro.Infrastructure.Commands.PropertySets;

    public class DrawingToolResult
    {
        private readonly List<DrawingDocumentItem> changedItems;

        private readonly Dictionary<DrawingDocumentItem, object> changedItemsPropertySets;

        public DrawingToolResult(DrawingToolsBuilder builder)
        {
            NewItems = builder.NewItems.ToList();
            RemovedItems = builder.DeleteItems.ToList();

            // Saved items count as changed; their stored states are copied into a dictionary of
            // this snapshot.
            changedItems = builder.SavedItems.Keys.ToList();
            changedItemsPropertySets = new Dictionary<DrawingDocumentItem, object>();
            foreach (var item in builder.SavedItems)
            {
                changedItemsPropertySets[item.Key] = builder.SavedItems[item.Key];
            }
        }

        public IReadOnlyList<DrawingDocumentItem> ChangedItems
        {
            get { return changedItems; }
        }

        public IReadOnlyList<DrawingDocumentItem> NewItems { get; }

        public IReadOnlyList<DrawingDocumentItem> RemovedItems { get; }

        /// <summary>
        /// Throws KeyNotFoundException for an item that was not saved, and InvalidCastException
        /// when the stored state is not a PropertySet&lt;T&gt;.
        /// </summary>
        public PropertySet<T> GetOriginalState<T>(T item)
            where T : DrawingDocumentItem
        {
            return (PropertySet<T>)changedItemsPropertySets[item];
        }

        public IPropertySet GetOriginalState(DrawingDocumentItem item)
        {
            return (IPropertySet)changedItemsPropertySets[item];
        }

        /// <summary>
        /// Reads a single property from the saved state via an expression such as item =&gt;
        /// item.Position.
        /// </summary>
        public TValue GetOriginalValue<T, TValue>(T item, Expression<Func<T,TValue>> expression)
            where T : DrawingDocumentItem
        {
            return GetOriginalState(item).GetValue(expression);
        }
    }
}
