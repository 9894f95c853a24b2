/*
 * Builds UI wrappers for the physical connections of a simple connection, where each physical
 * connection must be a PinToPinConnection. The whole-connection query flattens every entries
 * connection through GetEntriesConnections, and the per-entry queries read the entry's own entries
 * connection. Direction comes from NeedsInverting overloads that are not defined in this class,
 * with no side sets shared between links. The two virtual CreateWrapper hooks are the only place
 * wrapper types are chosen, so a subclass can swap them without touching the traversal.
 */
using System.Linq;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.Factory
{
    internal class SimpleConnectionPhysicalWrapperFactory : PhysicalConnectionWrapperFactory
    {
        internal SimpleConnectionPhysicalWrapperFactory(IComponentCompositionService componentCompositionService,
                                                        IDocumentContext documentContext)
            : base(componentCompositionService, documentContext)
        {
        }

        protected override PhysicalConnectionWrapper CreateWrapper(PhysicalConnection physicalConnection,
                                                                   EntriesConnection entriesConnection,
                                                                   bool invertDirection)
        {
            return new PhysicalConnectionWrapper(physicalConnection, entriesConnection, Editor)
            {
                InvertDirection = invertDirection
            };
        }

        protected override PinPhysicalConnectionWrapper CreateWrapper(Pin pin,
                                                                      PhysicalConnection physicalConnection,
                                                                      EntriesConnection entriesConnection,
                                                                      bool invertDirection)
        {
            return new PinSimpleConnectionPhysicalWrapper(pin, physicalConnection, entriesConnection, Editor)
            {
                InvertDirection = invertDirection
            };
        }

        protected override IEnumerable<PhysicalConnectionWrapper> GetConnectionConnections(
            LogicalConnection logicalConnection)
        {
            // The cast throws for other logical connection types; SelectMany keeps the order of
            // entries connections and their links, and stays lazy like the inner queries.
            return ((SimpleConnection) logicalConnection).EntriesConnections.SelectMany(ec => GetEntriesConnections(ec));
        }

        protected override IEnumerable<PhysicalConnectionWrapper> GetEntriesConnections(
            EntriesConnection entriesConnection)
        {
            // Cast throws InvalidCastException during enumeration if any physical connection is
            // not a PinToPinConnection; direction is judged from the pin pair against the entries
            // connection.
            return entriesConnection.PhysicalConnections
                                    .Cast<PinToPinConnection>()
                                    .Select(pc => CreateWrapper(pc, entriesConnection, NeedsInverting(pc.PinPair, entriesConnection)));
        }

        protected override IEnumerable<PinPhysicalConnectionWrapper> GetEntryConnections(BaseEntry entry)
        {
            Pin[] pins = EntryHelper.GetPins(entry)?.ToArray();

            // A null result from GetPins and an empty pin list both give an empty sequence.
            if (pins.IsNullOrEmpty())
            {
                return Enumerable.Empty<PinPhysicalConnectionWrapper>();
            }

            EntriesConnection entriesConnection = entry.EntriesConnection;

            // Pins with no physical connection still get a wrapper, with the null connection
            // passed through.
            return pins.Select(pin =>
            {
                // Get connection for pin
                PhysicalConnection physicalConnection = PinHelper.GetPhysicalConnection(pin, entriesConnection);

                // Create wrapper
                return CreateWrapper(pin, physicalConnection, entriesConnection, NeedsInverting(pin, physicalConnection));
            });
        }

        protected override IEnumerable<PhysicalConnectionWrapperBase> GetEntryAddresses(BaseEntry entry)
        {
            // An entry with no entries connection has no addresses.
            if (entry.EntriesConnection == null)
            {
                return Enumerable.Empty<PhysicalConnectionWrapper>();
            }
            // Links whose PinPair holds one pin or none are dropped; the cast runs before the
            // filter, so a non-PinToPinConnection throws instead of being skipped.
            return entry.EntriesConnection.PhysicalConnections
                        .Cast<PinToPinConnection>()
                        .Where(pc => pc.PinPair.PinCount > 1)
                        .Select(pc => CreateWrapper(pc, entry.EntriesConnection, NeedsInverting(pc.PinPair, entry, entry.EntriesConnection)));
        }
    }
}
