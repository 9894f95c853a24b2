/*
 * Pairs two entries and holds the physical connections that realise the pairing as child items of
 * this container, whose owner is the logical connection it belongs to. The typed AddItem,
 * RemoveItem and AddRange forward to the container base, and PhysicalConnections reads the items
 * back by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries
{
    public class EntriesConnection : LogicalObjectContainer, IContainer<PhysicalConnection>
    {
        public EntriesConnection(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Sets Entry1 and Entry2 only; the entries' own EntriesConnection references are left as
        /// they are, so MatedEntry on each entry stays null until SetEntriesConnection is called on
        /// it.
        /// </summary>
        public EntriesConnection(int id, BaseEntry entry1, BaseEntry entry2)
            : this(id)
        {
            Entry1 = entry1;
            Entry2 = entry2;
        }

        public override LogicalObjectKind Kind
        {
            get { return LogicalObjectKind.EntriesConnection; }
        }

        public Connections.LogicalConnection Connection
        {
            get { return (Connections.LogicalConnection)Owner; }
        }

        public BaseEntry Entry1 { get; protected set; }

        public BaseEntry Entry2 { get; protected set; }

        /// <summary>
        /// Only the PhysicalConnection kind is accepted; the base support check is not consulted
        /// here.
        /// </summary>
        protected override bool IsItemKindSupported(LogicalObjectKind kind)
        {
            return kind.InSet(LogicalObjectKind.PhysicalConnection);
        }

        public void AddItem(PhysicalConnection item)
        {
            base.AddItem(item);
        }

        public void RemoveItem(PhysicalConnection item)
        {
            base.RemoveItem(item);
        }

        public void AddRange(IEnumerable<PhysicalConnection> items)
        {
            items.Foreach(AddItem);
        }

        public IEnumerable<PhysicalConnection> PhysicalConnections
        {
            get { return GetItems(LogicalObjectKind.PhysicalConnection).Cast<PhysicalConnection>(); }
        }

        IEnumerable<PhysicalConnection> IContainer<PhysicalConnection>.Items
        {
            get { return PhysicalConnections; }
        }

        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            throw new NotImplementedException("Assign");
        }

        /// <summary>
        /// The clone starts with both entries null, since this constructor leaves them unset.
        /// </summary>
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new EntriesConnection(id);
        }
    }
}
