/*
 * Builds UI wrapper objects for the physical connections of a compound connection, whose internal
 * entries connections link connection entries and carry InternalConnection objects.
 * Whole-connection and per-entry queries walk each ConnectionEntriesConnection, keep only internal
 * links whose two pins each reach a mated pin through their own entry's entries connection, and
 * wrap them as InternalPhysicalConnectionWrapper. When a whole connection is listed, two entry
 * sets shared across the walk assign each entry to a left or right side, so each wrapper's
 * InvertDirection follows from the sides fixed by earlier links. Plain entries connections and
 * single entries get ordinary or pin wrappers through the CreateWrapper hooks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.Implementation;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.Factory
{
    internal class CompoundConnectionPhysicalWrapperFactory : PhysicalConnectionWrapperFactory
    {
        internal CompoundConnectionPhysicalWrapperFactory(IComponentCompositionService componentCompositionService,
                                                          IDocumentContext documentContext)
            : base(componentCompositionService, documentContext)
        {
        }

        /// <summary>
        /// Hook for physical connections that are not internal links; builds a plain wrapper bound
        /// to the inherited Editor and applies the requested direction.
        /// </summary>
        protected override PhysicalConnectionWrapper CreateWrapper(PhysicalConnection physicalConnection,
                                                                   EntriesConnection entriesConnection,
                                                                   bool invertDirection)
        {
            return new PhysicalConnectionWrapper(physicalConnection, entriesConnection, Editor)
            {
                InvertDirection = invertDirection
            };
        }

        /// <summary>
        /// Pin-level hook used by GetEntryConnections; it builds the same wrapper type that
        /// SimpleConnectionPhysicalWrapperFactory builds.
        /// </summary>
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

        /// <summary>
        /// Private builder for links inside the compound connection; it is not virtual, so
        /// subclasses cannot change the wrapper type chosen here.
        /// </summary>
        private PhysicalConnectionWrapper CreateInternalConnectionWrapper(PhysicalConnection physicalConnection,
                                                                          EntriesConnection entriesConnection,
                                                                          bool invertDirection)
        {
            return new InternalPhysicalConnectionWrapper(physicalConnection, entriesConnection, Editor)
            {
                InvertDirection = invertDirection
            };
        }

        /// <summary>
        /// Checks if the non-inverted direction conflicts with the sides already assigned to the connection's entries.
        /// </summary>
        private bool NeedsInverting(EntriesConnection entriesConnection,
                                    HashSet<BaseEntry> leftEntries,
                                    HashSet<BaseEntry> rightEntries)
        {
            // The first matching rule below decides the answer, and each rule also records the
            // other end on the opposite side, so later links sharing an entry are judged against
            // it.
            BaseEntry entry1 = entriesConnection.Entry1;
            BaseEntry entry2 = entriesConnection.Entry2;

            // entry1 is already on the left, so the natural direction holds; entry2 goes to the
            // right unless it is already on the left.
            if (leftEntries.Contains(entry1))
            {
                if (!leftEntries.Contains(entry2))
                {
                    rightEntries.Add(entry2);
                }
                return false;
            }

            // entry2 is already on the right, which also keeps the natural direction; entry1 joins
            // the left.
            if (rightEntries.Contains(entry2))
            {
                if (!rightEntries.Contains(entry1))
                {
                    leftEntries.Add(entry1);
                }
                return false;
            }

            // entry2 already sits on the left, so the link must be reversed. Example: after A-B
            // placed A left and B right, link C-A finds A on the left, puts C on the right and
            // returns true.
            if (leftEntries.Contains(entry2))
            {
                if (!leftEntries.Contains(entry1))
                {
                    rightEntries.Add(entry1);
                }
                return true;
            }

            // entry1 already sits on the right. Example: after A-B, link B-D finds B on the right,
            // puts D on the left and returns true.
            if (rightEntries.Contains(entry1))
            {
                if (!rightEntries.Contains(entry2))
                {
                    leftEntries.Add(entry2);
                }
                return true;
            }

            // Neither end is placed yet, so this link fixes fresh sides: entry1 left, entry2
            // right, not inverted; if both ends are the same entry it lands only on the left.
            if (!rightEntries.Contains(entry1))
            {
                leftEntries.Add(entry1);
            }
            if (!leftEntries.Contains(entry2))
            {
                rightEntries.Add(entry2);
            }
            return false;
        }

        /// <summary>
        /// True only when the pin has a physical connection in the entry's own entries connection
        /// and that connection mates it to another pin; a missing connection gives false without
        /// calling GetMatedPin.
        /// </summary>
        private bool IsPinExternalConnected(Pin pin, BaseEntry pinEntry)
        {
            PhysicalConnection connection = PinHelper.GetPhysicalConnection(pin, pinEntry.EntriesConnection);
            return connection != null && PhysicalConnectionHelper.GetMatedPin(connection, pin) != null;
        }

        protected override IEnumerable<PhysicalConnectionWrapper> GetConnectionConnections(
            LogicalConnection logicalConnection)
        {
            // The cast throws InvalidCastException for any other LogicalConnection type.
            var compoundConnection = (CompoundConnection) logicalConnection;
            // Both sets live for one enumeration of this iterator, so side assignment depends on
            // the order of entries connections and their links; enumerating again starts from
            // empty sets.
            HashSet<BaseEntry> leftEntries = new HashSet<BaseEntry>();
            HashSet<BaseEntry> rightEntries = new HashSet<BaseEntry>();

            foreach (ConnectionEntriesConnection internalEntriesConnection in compoundConnection.ConnectionEntriesConnections)
            {
                // The typed foreach casts each item to InternalConnection, so another physical
                // connection type throws here.
                foreach (InternalConnection physicalConnection in internalEntriesConnection.PhysicalConnections)
                {
                    Pin pin1 = physicalConnection.PinPair[0];
                    Pin pin2 = physicalConnection.PinPair[1];

                    // A link is shown only when both pins exist and each is connected onward at
                    // its own end; skipped links never reach NeedsInverting and so never claim a
                    // side.
                    if (pin1 == null 
                        || pin2 == null
                        || !IsPinExternalConnected(pin1, internalEntriesConnection.ConnectionEntry1)
                        || !IsPinExternalConnected(pin2, internalEntriesConnection.ConnectionEntry2))
                    {
                        continue;
                    }

                    // NeedsInverting updates the shared sets as a side effect, so later links are
                    // judged against this one.
                    bool invertDirection = NeedsInverting(internalEntriesConnection, leftEntries, rightEntries);

                    yield return CreateInternalConnectionWrapper(physicalConnection, internalEntriesConnection,
                                                                 invertDirection);
                }
            }
        }


        protected override IEnumerable<PhysicalConnectionWrapper> GetEntriesConnections(EntriesConnection entriesConnection)
        {
            // Internal entries connections get internal wrappers with InvertDirection left false;
            // any other entries connection goes through the overridable hook.
            if (entriesConnection is ConnectionEntriesConnection)
            {
                var connectionEntriesConnection = (ConnectionEntriesConnection) entriesConnection;
                return entriesConnection.PhysicalConnections.Select(pc => CreateInternalConnectionWrapper(pc, connectionEntriesConnection, false));
            }
            // Select is lazy: wrappers are built when the result is enumerated, and built again on
            // each enumeration.
            return entriesConnection.PhysicalConnections.Select(pc => CreateWrapper(pc, entriesConnection, false));
        }

        protected override IEnumerable<PinPhysicalConnectionWrapper> GetEntryConnections(BaseEntry entry)
        {
            // GetPins may return null; the null-conditional keeps pins null so the check below
            // returns an empty sequence.
            Pin[] pins = EntryHelper.GetPins(entry)?.ToArray();

            if (pins.IsNullOrEmpty())
            {
                return Enumerable.Empty<PinPhysicalConnectionWrapper>();
            }

            EntriesConnection entriesConnection = entry.EntriesConnection;
            // Each pin gets a wrapper even when PinHelper finds no physical connection for it;
            // that null connection is passed on as is.
            return pins.Select(pin =>
            {
                // Get connection for pin
                PhysicalConnection physicalConnection = PinHelper.GetPhysicalConnection(pin, entriesConnection);

                // Create wrapper
                return CreateWrapper(pin, physicalConnection, entriesConnection, NeedsInverting(pin, physicalConnection));
            });
        }

        private IEnumerable<PhysicalConnectionWrapperBase> GetEntryAddresses(ModuleEntry entry)
        {
            BaseEntry mate = entry.MatedEntry;
            // A module entry has addresses only through its mated entry, which is cast to
            // ConnectionEntry; an unmated entry yields nothing and a mate of another type throws
            // InvalidCastException.
            return mate == null 
                ? Enumerable.Empty<PhysicalConnectionWrapperBase>() 
                : GetEntryAddresses((ConnectionEntry)mate);
        }

        private IEnumerable<PhysicalConnectionWrapperBase> GetEntryAddresses(ConnectionEntry entry)
        {
            // Iterator: nothing here runs until enumeration, and an entry without a compound
            // connection yields an empty sequence.
            CompoundConnection connection = entry.Connection;
            if (connection == null)
            {
                yield break;
            }

            // Same test as IsPinExternalConnected: the pin needs a physical connection in its
            // entry's entries connection that has a mated pin.
            System.Func<Pin, BaseEntry, bool> isPinExternalConnected = (pin, pinEntry) =>
                                                                       {
                                                                           PhysicalConnection connection2 =
                                                                               PinHelper.GetPhysicalConnection(pin,
                                                                                                               pinEntry
                                                                                                                   .EntriesConnection);
                                                                           return connection2 != null &&
                                                                                  PhysicalConnectionHelper
                                                                                      .GetMatedPin(connection2, pin) !=
                                                                                  null;
                                                                       };

            foreach (ConnectionEntriesConnection internalEntriesConnection in connection.ConnectionEntriesConnections)
            {
                // Only internal entries connections touching this entry at either end are
                // considered.
                if (internalEntriesConnection.ConnectionEntry1 != entry &&
                    internalEntriesConnection.ConnectionEntry2 != entry)
                {
                    continue;
                }

                foreach (InternalConnection physicalConnection in internalEntriesConnection.PhysicalConnections)
                {
                    Pin pin1 = physicalConnection.PinPair[0];
                    Pin pin2 = physicalConnection.PinPair[1];

                    if (pin1 == null ||
                        pin2 == null ||
                        !isPinExternalConnected(pin1, internalEntriesConnection.ConnectionEntry1) ||
                        !isPinExternalConnected(pin2, internalEntriesConnection.ConnectionEntry2))
                    {
                        continue;
                    }

                    // Unlike GetConnectionConnections, direction comes from the overload taking
                    // the pin pair and this entry, so no side sets are shared and each link is
                    // judged on its own.
                    bool invertDirection = NeedsInverting(physicalConnection.PinPair, entry, internalEntriesConnection);

                    yield return CreateInternalConnectionWrapper(physicalConnection, internalEntriesConnection,
                                                                 invertDirection);
                }
            }
        }

        protected override IEnumerable<PhysicalConnectionWrapperBase> GetEntryAddresses(BaseEntry entry)
        {
            // Dispatches on runtime type to the private overloads, testing ModuleEntry first.
            var modEntry = entry as ModuleEntry;
            if (modEntry != null)
            {
                return GetEntryAddresses(modEntry);
            }

            var connEntry = entry as ConnectionEntry;
            if (connEntry != null)
            {
                return GetEntryAddresses(connEntry);
            }

            // Any other entry type, and a null entry, ends here with NotImplementedException.
            throw new System.NotImplementedException();
        }
    }
}
