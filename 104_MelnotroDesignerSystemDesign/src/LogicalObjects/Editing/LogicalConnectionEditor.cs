/*
 * Edits the logical connections of a LogicalDocument as commands: creating or removing a
 * connection and changing which module entries it links. Entry and mating changes are delegated to
 * an EntryEditor and an EntriesConnectionEditor, both created lazily and feeding their commands
 * into this editor's list, so a whole edit becomes one multi-command. UpdateConnectionEntries
 * compares the wanted entries with the current ones, detaches and unmates removed entries,
 * attaches new ones, then mates new unmated entries, growing the connection entries of compound
 * connections as needed.
 */
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using RT_SystemDesign.ECO;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using System.Linq;
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class LogicalConnectionEditor : BaseLogicalObjectEditor
    {
        internal LogicalConnectionEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        {
        }

        private EntryEditor entryEditor;
        private EntryEditor EntryEditor
        {
            get
            {
                if (entryEditor == null)
                    entryEditor = new EntryEditor(this.PropertyCommandService, this.AddCommand);
                return entryEditor;
            }
        }

        private EntriesConnectionEditor entriesConnectionEditor;
        private EntriesConnectionEditor EntriesConnectionEditor
        {
            get
            {
                if (entriesConnectionEditor == null)
                    entriesConnectionEditor = new EntriesConnectionEditor(this.PropertyCommandService, this.AddCommand);
                return entriesConnectionEditor;
            }
        }
        internal LogicalConnection CreateConnection(TSdConnectionType connectionType, LogicalDocument document)
        {
            LogicalConnection connection = ConnectionFactory.CreateObject(connectionType, () => document.GenObjectId());
            this.AddItem(document, connection, nameof(document.Connections));
            return connection;
        }
        /// <summary>
        /// Entries are unmated before their connection is cleared, and the connection leaves
        /// document.Connections last.
        /// </summary>
        internal void RemoveConnection(LogicalConnection connection)
        {
            LogicalDocument document = connection.Document;

            EntriesConnectionEditor.UnmateEntriesIfNeeded(connection.ModuleEntries);
            connection.ModuleEntries.Foreach(me =>
            {
                EntryEditor.SetModuleEntryConnection(me, null);
            });
            this.RemoveItem(document, connection, nameof(document.Connections));
        }

        /// <summary>
        /// Replaces one module entry with another; if the old entry was mated, its entries
        /// connection is dropped and its partner is mated with the new entry, so the mating moves
        /// across instead of being lost.
        /// </summary>
        private void ChangeConnectionEntries(LogicalConnection connection, ModuleEntry entryToRemove, ModuleEntry entryToAdd)
        {
            EntryEditor.SetModuleEntryConnection(entryToRemove, null);
            EntryEditor.SetModuleEntryConnection(entryToAdd, connection);

            if (entryToRemove.MatedEntry != null)
            {
                EntriesConnectionEditor.UnmateEntries(entryToRemove.EntriesConnection);
                EntriesConnectionEditor.MateEntries(entryToRemove.MatedEntry, entryToAdd, connection, connection.Document);
            }
        }

        /// <summary>
        /// createdConnectionEntries stays null unless the connection is compound and entries are
        /// added; then it maps each newly created ConnectionEntry to the module entry mated with
        /// it, or to null if none was.
        /// </summary>
        internal void UpdateConnectionEntries(LogicalConnection connection, ModuleEntry[] modulesEntries, out Dictionary<ConnectionEntry, ModuleEntry> createdConnectionEntries)
        {
            createdConnectionEntries = null;

            // Both lists are fixed with ToArray before any edit. Example: current {A,B} and wanted
            // {B,C} give remove {A} and add {C}, which takes the single-swap path below.
            var modulesEntriesToRemove = connection.ModuleEntries.Where(me => !modulesEntries.Contains(me)).ToArray();
            var modulesEntriesToAdd = modulesEntries.Where(me => !connection.ModuleEntries.Contains(me)).ToArray();

            if (modulesEntriesToRemove.Length == 1 && modulesEntriesToAdd.Length == 1)
            {
                ChangeConnectionEntries(connection, modulesEntriesToRemove[0], modulesEntriesToAdd[0]);
                return;
            }

            if (!modulesEntriesToRemove.IsNullOrEmpty())
            {
                EntriesConnectionEditor.UnmateEntriesIfNeeded(modulesEntriesToRemove);
                modulesEntriesToRemove.Foreach(me =>
                {
                    EntryEditor.SetModuleEntryConnection(me, null);
                });
            }

            modulesEntriesToAdd.Foreach(me =>
            {
                EntryEditor.SetModuleEntryConnection(me, connection);
            });

            // Nothing added means nothing left to mate; removals alone are complete at this point.
            if (modulesEntriesToAdd.Length == 0)
                return;

            var document = connection.Document;

            // Only added entries that are still unmated are candidates; entries arriving with a
            // mate keep it.
            var modulesEntriesToMate = modulesEntriesToAdd.Where(me => me.MatedEntry == null).ToArray();

            if (connection is SimpleConnection)
            {
                if (modulesEntriesToMate.Length == 0)
                    return;

                // Partners are existing entries of this connection that have no mate and are not
                // being removed.
                var matedModulesEntries = connection.ModuleEntries.Where(me => me.MatedEntry == null && !modulesEntriesToRemove.Contains(me)).ToArray();

                if (matedModulesEntries.Length == 0)
                    return;

                EntriesConnectionEditor.MateEntries(matedModulesEntries, modulesEntriesToMate, connection, document);
            }
            else if (connection is CompoundConnection)
            {
                createdConnectionEntries = new Dictionary<ConnectionEntry, ModuleEntry>();

                var compoundConnection = (CompoundConnection)connection;

                // The needed entry count is kept entries plus added ones. Example: three kept, two
                // added and EntryCount 4 gives one new ConnectionEntry; when EntryCount already
                // covers the count none is created, and existing ones are never removed here.
                var modulesEntriesCount = connection.ModuleEntries.Where(me => !modulesEntriesToRemove.Contains(me)).Count() + modulesEntriesToAdd.Length;

                var oldConnectionsEntriesCount = compoundConnection.EntryCount;

                var createdConnectionEntriesLocal = new List<ConnectionEntry>();

                for (int i = oldConnectionsEntriesCount; i < modulesEntriesCount; i++)
                {
                    var ce = new ConnectionEntry(document.GenObjectId());
                    this.AddItem(compoundConnection, ce, nameof(compoundConnection.Entries));
                    createdConnectionEntriesLocal.Add(ce);
                    createdConnectionEntries.Add(ce, null);
                }

                if (modulesEntriesToMate.Length == 0)
                    return;

                var unmatedConnectionEntries = compoundConnection.Entries.Where(ce => ce.MatedEntry == null).Concat(createdConnectionEntriesLocal).ToArray();

                if (unmatedConnectionEntries.Length == 0)
                    return;
                // An out parameter cannot be used inside a lambda, so the callback captures this
                // local reference to the same dictionary.
                var createdConnectionEntriesMap = createdConnectionEntries;
                // Receives a module entry and connection entry pair, and records the pair only
                // when the connection entry was created above.
                Action<BaseEntry, BaseEntry> foo = (e1, e2) =>
                {
                    var me = (ModuleEntry)e1;
                    var ce = (ConnectionEntry)e2;

                    if (createdConnectionEntriesMap.ContainsKey(ce))
                        createdConnectionEntriesMap[ce] = me;
                };
                EntriesConnectionEditor.MateEntries(modulesEntriesToMate, unmatedConnectionEntries, connection, document, foo);
            }
        }

    }
}
