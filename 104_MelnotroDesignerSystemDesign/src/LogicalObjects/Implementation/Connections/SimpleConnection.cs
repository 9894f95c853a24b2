/*
 * Base for connections whose child items include entries connections, exposed both as a filtered
 * sequence and as a single EntriesConnection property.
 */
using System.Linq;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    public abstract class SimpleConnection : LogicalConnection, IContainer<EntriesConnection>
    {
        public SimpleConnection(int id)
            : base(id)
        {
        }

        /// <summary>
        /// SingleOrDefault returns null when none is held and throws InvalidOperationException when
        /// more than one is held.
        /// </summary>
        public EntriesConnection EntriesConnection { get { return EntriesConnections.SingleOrDefault(); } }

        /// <summary>
        /// Null removes the current entries connection if there is one; a non-null value is added
        /// without first removing one already held.
        /// </summary>
        public void SetEntriesConnection(EntriesConnection value)
        {
            if (value == null)
            {
                var entriesConnection = EntriesConnection;
                if (entriesConnection != null)
                    RemoveItem(entriesConnection);
            }
            else
                AddItem(value);
        }

        /// <summary>
        /// Widens the base check so that EntriesConnection items are also accepted.
        /// </summary>
        protected override bool IsItemKindSingleSupported(LogicalObjectKind kind)
        {
            return base.IsItemKindSingleSupported(kind) || kind.InSet(LogicalObjectKind.EntriesConnection);
        }

        public void AddItem(EntriesConnection item)
        {
            base.AddItem(item);
        }

        public void RemoveItem(EntriesConnection item)
        {
            base.RemoveItem(item);
        }

        public void AddRange(IEnumerable<EntriesConnection> items)
        {
            items.Foreach(AddItem);
        }

        /// <summary>
        /// Filters the inherited items by kind and casts them lazily, so the sequence is re-read on
        /// each enumeration.
        /// </summary>
        public IEnumerable<EntriesConnection> EntriesConnections
        {
            get { return GetItems(LogicalObjectKind.EntriesConnection).Cast<EntriesConnection>(); }
        }

        IEnumerable<EntriesConnection> IContainer<EntriesConnection>.Items
        {
            get { return EntriesConnections; }
        }
    }
}
