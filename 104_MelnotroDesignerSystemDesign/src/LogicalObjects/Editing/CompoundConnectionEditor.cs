/*
 * Builds commands that edit a compound connection. These cover the pairs of its entries that are
 * linked to each other (entries connections) and the internal pin-to-pin connections inside each
 * pair. Each static Get...Command method creates a fresh editor with its own command store, runs
 * one or more instance edits into it, and returns the collected MultiCommand, or null when nothing
 * was recorded. Changing either side of a pair clears its internal connections and then re-pairs
 * the two entries' pins by sorted position. The utility methods list candidate entries and pins
 * for each side of a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Comparers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class CompoundConnectionEditor : BaseLogicalObjectEditor
    {
        internal CompoundConnectionEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null) : base(propertyCommandService, commandOutputer)
        {
        }

        #region Private Helpers

        /// <summary>
        /// With an existing entry, the result excludes that entry itself and every entry already
        /// paired with it inside this connection. A null existEntry returns all entries.
        /// </summary>
        private static IEnumerable<ConnectionEntry> GetAvailableEntries(CompoundConnection connection, ConnectionEntry existEntry)
        {
            return existEntry != null
                ? connection.Entries.Where(e => ReferenceEquals(e, existEntry) == false && CompoundConnectionHelper.IsEntriesConnectionExists(connection, e, existEntry) == false)
                : connection.Entries;
        }

        private static IEnumerable<Pin> GetAvailablePins(ConnectionEntry entry)
        {
            // A null entry gives an empty sequence; otherwise the entry's pins are sorted by
            // PinComparer.
            return (entry == null ? null : EntryHelper.GetPins(entry).OrderBy(PinComparer.Default)) ?? Enumerable.Empty<Pin>();
        }

        /// <summary>
        /// Prefers the entry's internally unconnected pins. If none are left, it falls back to all
        /// pins so that re-pairing after an entry change still has pins to match.
        /// </summary>
        private static Pin[] GetUnconnectedPinsOrAllPins(ConnectionEntry entry)
        {
            var pins = CompoundConnectionHelper.GetInternalUnconnectedPins(entry).OrderBy(PinComparer.Default).ToArray();
            if (pins.IsNullOrEmpty())
            {
                pins = EntryHelper.GetPins(entry).OrderBy(PinComparer.Default).ToArray();
            }

            return pins;
        }

        #endregion Private Helpers

        #region EntriesConnection members

        /// <summary>
        /// The new pair takes its id from the given document, or from the connection's document
        /// when none is given.
        /// </summary>
        internal ConnectionEntriesConnection AddEntriesConnection(CompoundConnection connection, ConnectionEntry entry1, ConnectionEntry entry2, LogicalDocument document = null)
        {
            document = document ?? connection.Document;
            var addingValue = new ConnectionEntriesConnection(document.GenObjectId()) { ConnectionEntry1 = entry1, ConnectionEntry2 = entry2 };
            AddItem(connection, addingValue, nameof(CompoundConnection.ConnectionEntriesConnections));
            return addingValue;
        }

        internal ConnectionEntriesConnection AddEntriesConnection(CompoundConnection connection, bool autoCreateInternalConnections)
        {
            // Only the first two internally unconnected entries are used. If fewer than two exist,
            // the missing sides stay null and the pair is still added. For example, with one such
            // entry, entry 1 is set and entry 2 is null.
            var internalUnconnectedEntries = CompoundConnectionHelper.GetInternallyUnconnectedEntries(connection).ToArray();

            var firstEntry = internalUnconnectedEntries.FirstOrDefault();
            // ReferenceEquals keeps the second pick from being the same entry as the first.
            var secondEntry = internalUnconnectedEntries.FirstOrDefault(e => ReferenceEquals(e, firstEntry) == false);

            var addedEntriesConnection = AddEntriesConnection(connection, firstEntry, secondEntry);
            if (autoCreateInternalConnections)
            {
                var comparer = PinComparer.Default;
                // A null side gets an empty array, so ConnectPins pairs zero pins instead of
                // failing.
                var unconnectedPins1 = firstEntry != null ? CompoundConnectionHelper.GetInternalUnconnectedPins(firstEntry).OrderBy(comparer).ToArray() : CollectionHelper.Empty<Pin>();
                var unconnectedPins2 = secondEntry != null ? CompoundConnectionHelper.GetInternalUnconnectedPins(secondEntry).OrderBy(comparer).ToArray() : CollectionHelper.Empty<Pin>();

                ConnectPins(unconnectedPins1, unconnectedPins2, addedEntriesConnection, connection);
            }

            return addedEntriesConnection;
        }

        private void RemoveEntriesConnection(ConnectionEntriesConnection entriesConnection)
        {
            RemoveItem(entriesConnection.CompoundConnection, entriesConnection, nameof(CompoundConnection.ConnectionEntriesConnections));
        }

        private void SetConnectionEntry1(ConnectionEntriesConnection entriesConnection, ConnectionEntry entry)
        {
            SetProperty(entriesConnection, ec => ec.ConnectionEntry1, entry);
        }

        private void SetConnectionEntry2(ConnectionEntriesConnection entriesConnection, ConnectionEntry entry)
        {
            SetProperty(entriesConnection, ec => ec.ConnectionEntry2, entry);
        }

        #endregion EntriesConnection members

        #region Physical Connection members

        internal InternalConnection AddInternalConnection(ConnectionEntriesConnection entriesConnection, CompoundConnection connection)
        {
            var document = connection.Document;
            // GenObjectId is passed as a method group, so the factory can request ids from the
            // document itself.
            var physicalConnection = PhysicalConnectionFactory.CreateInternalConnection(connection.ConnectionType, document.GenObjectId);
            AddItem(entriesConnection, physicalConnection, "PhysicalConnections");
            return physicalConnection;
        }

        private void RemoveInternalConnection(PhysicalConnection internalConnection)
        {
            var owner = internalConnection.Owner as ConnectionEntriesConnection;
            RemoveItem(owner, internalConnection, nameof(ConnectionEntriesConnection.PhysicalConnections));
        }

        private void ClearPhysicalConnections(ConnectionEntriesConnection entriesConnection)
        {
            foreach (var pc in entriesConnection.PhysicalConnections)
            {
                RemoveInternalConnection(pc);
            }
        }

        /// <summary>
        /// Pins are paired by index up to the shorter array's length, and extra pins stay
        /// unconnected. For example, with 3 pins and 2 pins, indexes 0 and 1 are paired and the
        /// third pin is left alone. Each pair gets its own new internal connection.
        /// </summary>
        private void ConnectPins(Pin[] pins1, Pin[] pins2, ConnectionEntriesConnection entriesConnection, CompoundConnection connection)
        {
            var count = Math.Min(pins1.Length, pins2.Length);
            for (var i = 0; i < count; i++)
            {
                var pin1 = pins1[i];
                var pin2 = pins2[i];
                if (string.IsNullOrEmpty(pin1.ExternalNetName) && string.IsNullOrEmpty(pin2.ExternalNetName))
                {
                    // the connection should not created if both pin's net's are empty
                    // do not connect ports
                    continue;
                }

                var internalConnection = AddInternalConnection(entriesConnection, connection);
                internalConnection.PinPair[0] = pin1;
                internalConnection.PinPair[1] = pin2;
            }
        }

        #endregion Physical Connection members

        #region Compound Commands

        /// <summary>
        /// true also pairs the chosen entries' unconnected pins, so one command both creates the
        /// pair and wires it.
        /// </summary>
        internal static ICommand GetAddEntriesConnectionCommand(IPropertyCommandService propertyCommandService, CompoundConnection connection)
        {
            var editor = new CompoundConnectionEditor(propertyCommandService);
            editor.AddEntriesConnection(connection, true);
            return editor.GetMultiCommand();
        }

        internal static ICommand GetRemoveEntriesConnectionCommand(IPropertyCommandService propertyCommandService, ConnectionEntriesConnection entriesConnection)
        {
            var editor = new CompoundConnectionEditor(propertyCommandService);
            editor.RemoveEntriesConnection(entriesConnection);
            return editor.GetMultiCommand();
        }

        internal static ICommand GetSetConnectionEntry1Command(IPropertyCommandService propertyCommandService, ConnectionEntriesConnection entriesConnection, ConnectionEntry entry)
        {
            // Setting the same entry again returns null without creating an editor, so no command
            // is produced.
            if (ReferenceEquals(entriesConnection.ConnectionEntry1, entry))
            {
                return null;
            }

            var editor = new CompoundConnectionEditor(propertyCommandService);
            // Old internal connections are cleared before the entry changes, because they refer to
            // pins of the entry being replaced.
            editor.ClearPhysicalConnections(entriesConnection);
            editor.SetConnectionEntry1(entriesConnection, entry);
            // Pins are re-paired only when both sides are set; clearing a side just leaves the
            // pair without internal connections.
            if (entry != null && entriesConnection.ConnectionEntry2 != null)
            {
                var firstEntryPins = GetUnconnectedPinsOrAllPins(entry);
                var secondEntryPins = GetUnconnectedPinsOrAllPins(entriesConnection.ConnectionEntry2);

                editor.ConnectPins(firstEntryPins, secondEntryPins, entriesConnection, entriesConnection.CompoundConnection);
            }

            return editor.GetMultiCommand();
        }

        /// <summary>
        /// Mirrors GetSetConnectionEntry1Command for the second side, with the new entry supplying
        /// the second pin list.
        /// </summary>
        internal static ICommand GetSetConnectionEntry2Command(IPropertyCommandService propertyCommandService, ConnectionEntriesConnection entriesConnection, ConnectionEntry entry)
        {
            if (ReferenceEquals(entriesConnection.ConnectionEntry2, entry))
            {
                return null;
            }

            var editor = new CompoundConnectionEditor(propertyCommandService);
            editor.ClearPhysicalConnections(entriesConnection);
            editor.SetConnectionEntry2(entriesConnection, entry);
            if (entriesConnection.ConnectionEntry1 != null && entry != null)
            {
                var firstEntryPins = GetUnconnectedPinsOrAllPins(entriesConnection.ConnectionEntry1);
                var secondEntryPins = GetUnconnectedPinsOrAllPins(entry);

                editor.ConnectPins(firstEntryPins, secondEntryPins, entriesConnection, entriesConnection.CompoundConnection);
            }

            return editor.GetMultiCommand();
        }

        internal static ICommand GetAddInternalConnectionCommand(IPropertyCommandService propertyCommandService, ConnectionEntriesConnection entriesConnection)
        {
            var editor = new CompoundConnectionEditor(propertyCommandService);
            editor.AddInternalConnection(entriesConnection, entriesConnection.CompoundConnection);
            return editor.GetMultiCommand();
        }

        /// <summary>
        /// This static overload shares its name with the private instance method and is told apart
        /// only by its parameter list; it wraps that method into a standalone command.
        /// </summary>
        internal static ICommand RemoveInternalConnection(IPropertyCommandService propertyCommandService, PhysicalConnection internalConnection)
        {
            var editor = new CompoundConnectionEditor(propertyCommandService);
            editor.RemoveInternalConnection(internalConnection);
            return editor.GetMultiCommand();
        }

        #endregion Compound Commands

        #region Other Utils

        /// <summary>
        /// Candidates for side 1 exclude the current side 2 entry and every entry already paired
        /// with it.
        /// </summary>
        internal static IEnumerable<ConnectionEntry> GetAvailableEntries1(ConnectionEntriesConnection entriesConnection)
        {
            return GetAvailableEntries(entriesConnection.CompoundConnection, entriesConnection.ConnectionEntry2);
        }

        internal static IEnumerable<ConnectionEntry> GetAvailableEntries2(ConnectionEntriesConnection entriesConnection)
        {
            return GetAvailableEntries(entriesConnection.CompoundConnection, entriesConnection.ConnectionEntry1);
        }

        /// <summary>
        /// The connection's Owner must be a ConnectionEntriesConnection, or the cast throws. A null
        /// side 1 gives an empty pin list.
        /// </summary>
        internal static IEnumerable<Pin> GetAvailablePins1(PhysicalConnection internalConnection)
        {
            return GetAvailablePins(((ConnectionEntriesConnection)internalConnection.Owner).ConnectionEntry1);
        }

        internal static IEnumerable<Pin> GetAvailablePins2(PhysicalConnection internalConnection)
        {
            return GetAvailablePins(((ConnectionEntriesConnection)internalConnection.Owner).ConnectionEntry2);
        }

        #endregion Other Utils
    }
}
