using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.ExternalData;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    /// <summary>
    /// Represents base class for complicated connections which can be compared externally and which may contain
    /// connection entries
    /// </summary>
    public abstract class CompoundConnection : LogicalConnection, IContainer<Component>, IContainer<ConnectionEntry>,
        IContainer<EntriesConnection>, IContainer<ConnectionEntriesConnection>, IExternalDataConsumer, IEntryPinMapHolder
    {
        /// <summary>
        /// Source information for connection
        /// </summary>
        public ExternalDataSource Source { get; } = new ExternalDataSource();

        /// <summary>
        /// Map of connection entry and pin
        /// </summary>
        internal EntryPinMap<ConnectionEntry> EntryPinMap { get; } = new EntryPinMap<ConnectionEntry>();

        /// <summary>
        /// Initializes a new instance of <see cref="CompoundConnection"/> class.
        /// </summary>
        /// <param name="id">Object Id</param>
        public CompoundConnection(int id) : base(id)
        {
        }

        /// <summary>
        /// Explicit implementation hands out the internal typed map through the non-generic
        /// interface, so outside callers see only IEntryPinMap.
        /// </summary>
        IEntryPinMap IEntryPinMapHolder.EntryPinMap => EntryPinMap;

        /// <summary>
        /// Extends the base set so components, entries and both kinds of entry links can be stored;
        /// any other kind still falls back to the base rule.
        /// </summary>
        protected override bool IsItemKindSupported(LogicalObjectKind kind)
        {
            return base.IsItemKindSupported(kind) || kind.InSet(LogicalObjectKind.Component,
                LogicalObjectKind.ConnectionEntry, LogicalObjectKind.EntriesConnection,
                LogicalObjectKind.ConnectionEntriesConnection);
        }

        #region Components

        /// <summary>
        /// Add new item to container
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(Component item)
        {
            ((LogicalObjectContainer) this).AddItem(item);
        }

        /// <summary>
        /// Remove existing item from container
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(Component item)
        {
            ((LogicalObjectContainer) this).RemoveItem(item);
        }

        /// <summary>
        /// Adds one at a time through AddItem, so each component goes through the same container
        /// checks as a single add; a null sequence is not guarded here.
        /// </summary>
        public void AddRange(IEnumerable<Component> items)
        {
            items.Foreach(AddItem);
        }

        /// <summary>
        /// Gets readonly collection of components belonging to container
        /// </summary>
        public IEnumerable<Component> Components
        {
            // Filters the shared item store by kind and casts, so the result is lazy and reflects
            // later adds and removes.
            get { return GetItems(LogicalObjectKind.Component).Cast<Component>(); }
        }

        /// <summary>
        /// Explicit interface member that keeps IContainer of components pointing at the same
        /// filtered view.
        /// </summary>
        IEnumerable<Component> IContainer<Component>.Items => Components;

        #endregion

        #region Entries

        /// <summary>
        /// Add new item to container
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(ConnectionEntry item)
        {
            ((LogicalObjectContainer) this).AddItem(item);
        }

        /// <summary>
        /// Remove existing item from container
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(ConnectionEntry item)
        {
            ((LogicalObjectContainer) this).RemoveItem(item);
        }

        /// <summary>
        /// Same one-by-one add as for components, applied to connection entries.
        /// </summary>
        public void AddRange(IEnumerable<ConnectionEntry> items)
        {
            items.Foreach(AddItem);
        }

        /// <summary>
        /// Gets readonly collection of entries belonging to container
        /// </summary>
        public IEnumerable<ConnectionEntry> Entries
        {
            // Lazy view over items of kind ConnectionEntry; enumerate again after changes to see
            // the current set.
            get { return GetItems(LogicalObjectKind.ConnectionEntry).Cast<ConnectionEntry>(); }
        }

        /// <summary>
        /// Counted by kind in the store, so it matches the number of items Entries yields.
        /// </summary>
        public int EntryCount => ItemCount(LogicalObjectKind.ConnectionEntry);

        IEnumerable<ConnectionEntry> IContainer<ConnectionEntry>.Items => Entries;

        #endregion

        #region EntriesConnections

        /// <summary>
        /// Add new item to container
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(EntriesConnection item)
        {
            ((LogicalObjectContainer) this).AddItem(item);
        }

        /// <summary>
        /// Remove existing item from container
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(EntriesConnection item)
        {
            ((LogicalObjectContainer) this).RemoveItem(item);
        }

        /// <summary>
        /// One-by-one add of connections between entries.
        /// </summary>
        public void AddRange(IEnumerable<EntriesConnection> items)
        {
            items.Foreach(AddItem);
        }

        /// <summary>
        /// Gets readonly collection of connections belonging to container
        /// </summary>
        public IEnumerable<EntriesConnection> EntriesConnections
        {
            // Lazy view over items of kind EntriesConnection.
            get { return GetItems(LogicalObjectKind.EntriesConnection).Cast<EntriesConnection>(); }
        }

        IEnumerable<EntriesConnection> IContainer<EntriesConnection>.Items => EntriesConnections;

        #endregion

        #region ConnectionEntriesConnections

        /// <summary>
        /// Add new item to container
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(ConnectionEntriesConnection item)
        {
            ((LogicalObjectContainer) this).AddItem(item);
        }

        /// <summary>
        /// Remove existing item from container
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(ConnectionEntriesConnection item)
        {
            ((LogicalObjectContainer) this).RemoveItem(item);
        }

        /// <summary>
        /// One-by-one add of links between connection entries.
        /// </summary>
        public void AddRange(IEnumerable<ConnectionEntriesConnection> items)
        {
            items.Foreach(AddItem);
        }

        /// <summary>
        /// Gets readonly collection of connections belonging to container
        /// </summary>
        public IEnumerable<ConnectionEntriesConnection> ConnectionEntriesConnections
        {
            // Lazy view over items of kind ConnectionEntriesConnection; the helper methods that
            // find internal connections read from here.
            get { return GetItems(LogicalObjectKind.ConnectionEntriesConnection).Cast<ConnectionEntriesConnection>(); }
        }

        IEnumerable<ConnectionEntriesConnection> IContainer<ConnectionEntriesConnection>.Items =>
            ConnectionEntriesConnections;

        #endregion

        #region IAssignable

        /// <summary>
        /// Copies all properties and values of the specified object.
        /// </summary>
        /// <param name="source">An object instance to copy into current instance.</param>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            // Base assignment runs first so the inherited state is copied before the external
            // source is.
            base.Assign(source, getId);
            // The cast throws if the source is not a CompoundConnection, so only objects of this
            // family can be assigned.
            var conn = (CompoundConnection) source;
            // Copies the source information into the existing instance rather than replacing the
            // get-only property.
            Source.Assign(conn.Source);
        }

        #endregion
    }
}
