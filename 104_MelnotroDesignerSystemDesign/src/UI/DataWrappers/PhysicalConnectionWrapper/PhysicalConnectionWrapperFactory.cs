/*
 * Chooses a concrete wrapper factory for a logical connection and uses it to turn physical
 * connections, entries connections and entries into UI wrappers. Each static entry point builds a
 * factory with CreateFactory and then calls one of the abstract methods that the concrete
 * factories implement. The wire factory is picked when the connection type maps to wire physical
 * connections. Otherwise the factory is picked by whether the connection is simple or compound.
 * Each factory builds its own editor from the document context and composes it before any wrapper
 * is created. The NeedsInverting overloads check which end of a pin pair a pin sits on to decide
 * whether a wrapper shows the connection reversed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.Factory;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interfaces;
using JetBrains.Annotations;
using Pin = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin;
using PinPair = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets.PinPair;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper
{
    abstract class PhysicalConnectionWrapperFactory
    {
        /// <summary>
        /// Editor handed to the wrappers this factory builds. It is created and composed in the
        /// constructor.
        /// </summary>
        [NotNull]
        protected PhysicalConnectionWrapperEditor Editor { get; }

        [NotNull]
        protected abstract PhysicalConnectionWrapper CreateWrapper(
            [NotNull] PhysicalConnection physicalConnection,
            [NotNull] EntriesConnection entriesConnection,
            bool invertDirection);

        [NotNull]
        protected abstract PinPhysicalConnectionWrapper CreateWrapper(
            [NotNull] Pin pin,
            [NotNull] PhysicalConnection physicalConnection,
            [NotNull] EntriesConnection entriesConnection,
            bool invertDirection);

        [NotNull]
        protected abstract IEnumerable<PhysicalConnectionWrapper> GetConnectionConnections(
            [NotNull] LogicalConnection logicalConnection);

        [NotNull]
        protected abstract
            IEnumerable<PhysicalConnectionWrapper> GetEntriesConnections([NotNull] EntriesConnection entriesConnection);

        [NotNull]
        protected abstract IEnumerable<PinPhysicalConnectionWrapper> GetEntryConnections([NotNull] BaseEntry entry);

        [NotNull]
        protected abstract IEnumerable<PhysicalConnectionWrapperBase> GetEntryAddresses([NotNull] BaseEntry entry);

        [NotNull]
        private static PhysicalConnectionWrapperFactory CreateFactory(
            [NotNull] LogicalConnection logicalConnection,
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            // The wire test runs first, so a simple or compound connection whose type maps to
            // wires still gets the wire factory.
            if (PhysicalConnectionFactory.GetPhysicalConnectionTypeByConnectionType(logicalConnection.ConnectionType) ==
                PhysicalConnectionType.Wire)
            {
                return new WireWrapperFactory(componentCompositionService, documentContext);
            }

            if (logicalConnection is SimpleConnection)
            {
                return new SimpleConnectionPhysicalWrapperFactory(componentCompositionService, documentContext);
            }

            if (logicalConnection is CompoundConnection)
            {
                return new CompoundConnectionPhysicalWrapperFactory(componentCompositionService, documentContext);
            }

            // Any logical connection that is neither wire-typed, simple nor compound throws.
            throw new NotImplementedException();
        }

        internal PhysicalConnectionWrapperFactory(
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            Editor = new PhysicalConnectionWrapperEditor(documentContext);

            // Imports are filled once, right after the editor is created, so the factory never
            // holds an editor that has not been composed.
            componentCompositionService.SatisfyImportsOnce(Editor);
        }

        /// <summary>
        /// Returns true when the pair's first pin belongs to the entry on the other side of the
        /// given entry. If the first slot is empty, it returns true when the second pin belongs to
        /// the given entry. A null pair gives false. Example: entries A and B are connected, the
        /// entry is A, and net[0] lies on B, so the result is true.
        /// </summary>
        protected bool NeedsInverting([CanBeNull] PinPair net, [NotNull] BaseEntry entry, [NotNull] EntriesConnection entriesConnection)
        {
            if (net == null)
            {
                return false;
            }

            if (net[0] != null)
            {
                return PinHelper.GetEntry(net[0]) == EntriesConnectionHelper.GetOtherEntry(entriesConnection, entry);
            }

            return net[1] != null && PinHelper.GetEntry(net[1]) == entry;
        }

        /// <summary>
        /// Same test, but fixed to the entries connection's own order. The result is true when
        /// net[0] lies on Entry2, or when net[0] is empty and net[1] lies on Entry1. For example,
        /// net[0] on Entry1 gives false.
        /// </summary>
        protected bool NeedsInverting([CanBeNull] PinPair net, [NotNull] EntriesConnection entriesConnection)
        {
            if (net == null)
            {
                return false;
            }

            if (net[0] != null)
            {
                return PinHelper.GetEntry(net[0]) == entriesConnection.Entry2;
            }

            return net[1] != null && PinHelper.GetEntry(net[1]) == entriesConnection.Entry1;
        }

        /// <summary>
        /// True only when the pin sits in the second slot of the connection's pin pair. A null
        /// connection or net gives false.
        /// </summary>
        protected bool NeedsInverting([NotNull] Pin pin, [NotNull] PhysicalConnection connection)
        {
            var net = (PinPair) connection?.Net;
            return net != null && net[1] == pin;
        }

        internal static PhysicalConnectionWrapper GetPhysicalConnectionWrapper(
            [NotNull] PhysicalConnection physicalConnection,
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            // A single physical connection is always wrapped in its stored direction
            // (invertDirection false). The factory is chosen from the logical connection it
            // belongs to.
            return CreateFactory(PhysicalConnectionHelper.GetLogicalConnection(physicalConnection), componentCompositionService, documentContext)
                .CreateWrapper(physicalConnection, PhysicalConnectionHelper.GetEntriesConnection(physicalConnection), false);
        }

        internal static IEnumerable<PhysicalConnectionWrapper> GetConnectionConnections(
            [NotNull] LogicalConnection logicalConnection,
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            return CreateFactory(logicalConnection, componentCompositionService, documentContext).GetConnectionConnections(logicalConnection);
        }

        internal static IEnumerable<PhysicalConnectionWrapper> GetEntriesConnections(
            [NotNull] EntriesConnection entriesConnection,
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            // The factory is chosen from the logical connection that the entries connection
            // belongs to.
            return CreateFactory(entriesConnection.Connection, componentCompositionService, documentContext).GetEntriesConnections(entriesConnection);
        }

        internal static IEnumerable<PinPhysicalConnectionWrapper> GetEntryConnections(
            [NotNull] BaseEntry entry,
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            // An entry with no logical connection still gets pin wrappers, from the
            // simple-connection factory, instead of reaching CreateFactory with a null connection.
            var connection = entry.GetConnection();
             return (connection != null ?
                 CreateFactory(connection, componentCompositionService, documentContext) :
                 new SimpleConnectionPhysicalWrapperFactory(componentCompositionService, documentContext))
                .GetEntryConnections(entry);
        }

        internal static IEnumerable<PhysicalConnectionWrapperBase> GetEntryAddresses(
            [NotNull] BaseEntry entry,
            [NotNull] IComponentCompositionService componentCompositionService,
            [NotNull] IDocumentContext documentContext)
        {
            var connection = entry.GetConnection();
            // Unlike GetEntryConnections, an entry with no connection has no addresses, so the
            // result is empty.
            if (connection == null)
            {
                return Enumerable.Empty<PinPhysicalConnectionWrapper>();
            }

            return CreateFactory(connection, componentCompositionService, documentContext).GetEntryAddresses(entry);
        }

        [NotNull]
        internal static IEnumerable<LogicalObjects.Implementation.Components.Component> GetAvailablePartsForMapping(
            [NotNull] IEnumerable<Pin> pins)
        {
            // Pins are reduced to distinct entries, and only the first entry decides the result.
            // Pins from any other entry do not change it.
            var entries = pins.Select(pin => PinHelper.GetEntry(pin)).Distinct().ToArray();

            if (entries.IsNullOrEmpty())
            {
                return Enumerable.Empty<LogicalObjects.Implementation.Components.Component>();
            }

            var entry = entries[0];
            var connection = entry.GetConnection();

            if (connection == null)
            {
                return Enumerable.Empty<LogicalObjects.Implementation.Components.Component>();
            }

            // For a module entry, a compound connection offers the parts of every entry in the
            // compound. Any other connection offers only the parts of the mated entry, or nothing
            // when there is no mated entry.
            if (entry is LogicalObjects.Implementation.Modules.ModuleEntry)
            {
                if (connection is CompoundConnection)
                {
                    // Null parts are dropped and duplicates are removed, so a part shared by
                    // several entries appears once.
                    return ((CompoundConnection) connection).Entries.SelectMany(e => e.GetParts())
                        .Where(p => p != null).Distinct();
                }
                else
                {
                    return entry.MatedEntry?.GetParts() ?? Enumerable.Empty<LogicalObjects.Implementation.Components.Component>();
                }
            }

            // For a connection entry, the parts of all module entries on its connection are
            // offered, with nulls and duplicates removed.
            if (entry is ConnectionEntry)
            {
                return connection.ModuleEntries.SelectMany(me => me.GetParts()).Where(p => p != null).Distinct();
            }

            // Any other entry kind throws.
            throw new NotImplementedException();
        }
    }
}
