/*
 * Acts as a facade that builds logical-model edits by delegating to six specialised editors. Each
 * editor is created lazily and handed this builder's AddCommand, so all their commands join one
 * shared sequence. Most methods forward straight to one editor; AddComponent and
 * RemoveConnectionEntries chain several steps, and CreateConnectionEntry builds the entry itself.
 * CreateConnectionEntriesGroups extends the chain of entries-connections inside a compound
 * connection so that new connection entries are linked onto an open end of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Commands.Interfaces;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class LogicalCommandBuilder : BaseLogicalObjectEditor
    {
        private LogicalConnectionEditor logicalConnectionEditor;
        private ComponentContainerEditor componentContainerEditor;
        private EntryContainerEditor entryContainerEditor;
        private EntryEditor entryEditor;
        private EntriesConnectionEditor entriesConnectionEditor;
        private CompoundConnectionEditor compoundConnectionEditor;

        /// <summary>
        /// Each editor property below follows the same pattern: the editor is built on first access
        /// and shares PropertyCommandService and AddCommand with this builder.
        /// </summary>
        private LogicalConnectionEditor LogicalConnectionEditor
        {
            get
            {
                if (logicalConnectionEditor == null) logicalConnectionEditor = new LogicalConnectionEditor(PropertyCommandService, AddCommand);
                return logicalConnectionEditor;
            }
        }

        private ComponentContainerEditor ComponentContainerEditor
        {
            get
            {
                if (componentContainerEditor == null) componentContainerEditor = new ComponentContainerEditor(PropertyCommandService, AddCommand);
                return componentContainerEditor;
            }
        }

        private EntryContainerEditor EntryContainerEditor
        {
            get
            {
                if (entryContainerEditor == null) entryContainerEditor = new EntryContainerEditor(PropertyCommandService, AddCommand);
                return entryContainerEditor;
            }
        }

        private EntryEditor EntryEditor
        {
            get
            {
                if (entryEditor == null) entryEditor = new EntryEditor(PropertyCommandService, AddCommand);
                return entryEditor;
            }
        }

        private EntriesConnectionEditor EntriesConnectionEditor
        {
            get
            {
                if (entriesConnectionEditor == null) entriesConnectionEditor = new EntriesConnectionEditor(PropertyCommandService, AddCommand);
                return entriesConnectionEditor;
            }
        }

        private CompoundConnectionEditor CompoundConnectionEditor
        {
            get
            {
                if (compoundConnectionEditor == null) compoundConnectionEditor = new CompoundConnectionEditor(PropertyCommandService, AddCommand);
                return compoundConnectionEditor;
            }
        }

        internal LogicalCommandBuilder(IPropertyCommandService propertyCommandService,
            Action<ICommand> commandOutputer = null) : base(propertyCommandService, commandOutputer)
        {
        }

        internal void RemoveConnection(LogicalConnection connection)
        {
            LogicalConnectionEditor.RemoveConnection(connection);
        }

        /// <summary>
        /// The dictionary of created connection entries returned by the private overload is
        /// discarded here.
        /// </summary>
        internal void UpdateConnection(LogicalConnection connection, IEnumerable<ModuleEntry> modulesEntries)
        {
            Dictionary<ConnectionEntry, ModuleEntry> c;
            UpdateConnection(connection, modulesEntries, out c);
        }

        private void UpdateConnection(LogicalConnection connection, IEnumerable<ModuleEntry> modulesEntries,
            out Dictionary<ConnectionEntry, ModuleEntry> createdConnectionEntries)
        {
            LogicalConnectionEditor.UpdateConnectionEntries(connection, modulesEntries.ToArray(), out createdConnectionEntries);
        }

        /// <summary>
        /// The component is added to its container first, then every one of its pins is added to
        /// entry, both as commands in this builder's sequence.
        /// </summary>
        internal void AddComponent(Component component, BaseLogicalObject container, BaseEntry entry)
        {
            ComponentContainerEditor.AddComponent(component, container);
            EntryEditor.AddPinsToEntry(component.Pins, entry);
        }

        internal void RemoveComponent(Component component)
        {
            ComponentContainerEditor.RemoveComponent(component);
        }

        internal void RemoveEntry<TEntry>(TEntry entry, bool removeEntryOwnedParts) where TEntry : BaseEntry
        {
            EntryContainerEditor.RemoveEntry(entry, removeEntryOwnedParts);
        }

        internal void AddPinsToEntry(IEnumerable<Pin> pins, BaseEntry entry)
        {
            EntryEditor.AddPinsToEntry(pins, entry);
        }

        /// <summary>
        /// For each connection entry, its mate is read before the entry is removed with its owned
        /// parts. The cast needs a ModuleEntry or null, and a mate that still has a connection gets
        /// it cleared.
        /// </summary>
        internal void RemoveConnectionEntries(IEnumerable<ConnectionEntry> connectionEntries)
        {
            foreach (var connectionEntry in connectionEntries)
            {
                var entry = (ModuleEntry)connectionEntry.MatedEntry;
                RemoveEntry(connectionEntry, true);
                if (entry?.Connection != null) EntryEditor.SetModuleEntryConnection(entry, null);
            }
        }

        internal LogicalConnection CreateConnection(TSdConnectionType connectionType, LogicalDocument document)
        {
            return LogicalConnectionEditor.CreateConnection(connectionType, document);
        }

        internal void SetModuleEntryConnection(ModuleEntry entry, LogicalConnection connection)
        {
            EntryEditor.SetModuleEntryConnection(entry, connection);
        }

        /// <summary>
        /// The new entry gets an id from the document and is added to the connection's "Entries"
        /// collection through an add command; it is returned for further edits.
        /// </summary>
        internal ConnectionEntry CreateConnectionEntry(CompoundConnection connection, LogicalDocument document)
        {
            var connectionEntry = new ConnectionEntry(document.GenObjectId());
            AddItem(connection, connectionEntry, "Entries");
            return connectionEntry;
        }

        internal void MateEntries(BaseEntry entry1, BaseEntry entry2,
            LogicalConnection connection, LogicalDocument document)
        {
            EntriesConnectionEditor.MateEntries(entry1, entry2, connection, document);
        }

        internal void UnmateEntry(BaseEntry entry)
        {
            EntriesConnectionEditor.UnmateEntries(entry.EntriesConnection);
        }

        /// <summary>
        /// Counts how many entries-connections each entry of the compound connection already has.
        /// It then walks one existing entry with fewer than two links, followed by the new entries,
        /// linking each entry with fewer than two links to the next eligible one not already linked
        /// to it. Example: existing links A-B and B-C give counts A=1, B=2, C=1; if C is the chosen
        /// end and D, E are new, the walk links C-D and then D-E, giving A-B-C-D-E. With no
        /// existing links, the new entries are simply chained in order.
        /// </summary>
        internal void CreateConnectionEntriesGroups(CompoundConnection connection,
            IEnumerable<Tuple<ConnectionEntry, ModuleEntry>> newConnectionEntries, LogicalDocument document)
        {
            var connectionEntries = newConnectionEntries.Select(x => x.Item1).ToArray();
            var entriesConnectionCounts = connection.ConnectionEntriesConnections.Select(ec => ec.ConnectionEntry1)
                .Concat(connection.ConnectionEntriesConnections.Select(ec => ec.ConnectionEntry2))
                .GroupBy(e => e, (key, values) => new { entry = key, count = values.Count() })
                .ToDictionary(g => g.entry, g => g.count);
            List<ConnectionEntry> entriesToOrderConnections = new List<ConnectionEntry>();
            // An entry with fewer than two links is an open end of the existing chain. Whichever
            // such entry comes last in the dictionary's enumeration is used, and none is chosen
            // when the connection has no links yet.
            var lastEntryInConnection =
                entriesConnectionCounts.Where(x => x.Value < 2).Select(x => x.Key).LastOrDefault();
            if (lastEntryInConnection != null) entriesToOrderConnections.Add(lastEntryInConnection);
            entriesToOrderConnections.AddRange(connectionEntries);
            var entriesArray = entriesToOrderConnections.ToArray();
            foreach (var entry in entriesArray)
            {
                // New entries start at zero so the indexer lookups in the loops below cannot
                // throw.
                if (!entriesConnectionCounts.ContainsKey(entry)) entriesConnectionCounts.Add(entry, 0);
            }
            for (var i = 0; i < entriesArray.Length - 1; i++)
            {
                var entry1 = entriesArray[i];
                // An entry with two links already sits in the middle of a chain and is never
                // linked again.
                if (entriesConnectionCounts[entry1] >= 2) continue;
                for (var j = i + 1; j < entriesArray.Length; j++)
                {
                    var entry2 = entriesArray[j];
                    // The existence check keeps a pair that is already linked from getting a
                    // second entries-connection.
                    if (entriesConnectionCounts[entry2] >= 2 || connection.IsEntriesConnectionExists(entry1, entry2)) continue;
                    CompoundConnectionEditor.AddEntriesConnection(connection, entry1, entry2, document);
                    entriesConnectionCounts[entry1]++;
                    entriesConnectionCounts[entry2]++;
                    // Stops after one new partner so each entry links only to the next one,
                    // forming a single chain.
                    break;
                }
            }
        }
    }
}
