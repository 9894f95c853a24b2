/*
 * Removes an entry from the module or compound connection that owns it, and builds the command
 * that creates a module entry. Removal first unmates the entry's entries connection. Next it
 * clears a module entry's connection, or for a connection entry removes the connection-entry links
 * that refer to it. It then takes each pin off the entry and removes the entry from its owner's
 * "Entries" collection. If asked, it finally removes the components that belong entirely to the
 * entry. Every step is a command sent through AddCommand, and the lazily built EntryEditor and
 * EntriesConnectionEditor share that sink.
 */
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.External.LibraryInterface;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.SystemDesign.Dxp.ExternalRefs;
using RT_LibraryInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    //-----------------------------------------------------------------------------
    internal class EntryContainerEditor : BaseLogicalObjectEditor
    {
        /// <summary>
        /// Connection-entry links already queued for removal. The set is created on first use, so
        /// it may be null.
        /// </summary>
        private HashSet<ConnectionEntriesConnection> removedEntriesConnections;
        private EntryEditor entryEditor;
        private EntriesConnectionEditor entriesConnectionEditor;

        //-----------------------------------------------------------------------
        internal EntryContainerEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        { }

        //-----------------------------------------------------------------------
        private EntryEditor EntryEditor
        {
            get
            {
                if (entryEditor == null)
                {
                    entryEditor = new EntryEditor(PropertyCommandService, AddCommand);
                }
                return entryEditor;
            }
        }

        //-----------------------------------------------------------------------
        private EntriesConnectionEditor EntriesConnectionEditor
        {
            get
            {
                if (entriesConnectionEditor == null)
                {
                    entriesConnectionEditor = new EntriesConnectionEditor(PropertyCommandService, AddCommand);
                }
                return entriesConnectionEditor;
            }
        }

        //-----------------------------------------------------------------------
        private String GetEntriesPropertyName(Implementation.BaseLogicalObject container)
        {
            // Both supported owner types use "Entries"; any other owner type throws
            // NotImplementedException.
            if (container is Module)
            {
                return "Entries";
            }
            if (container is CompoundConnection)
            {
                return "Entries";
            }

            throw new NotImplementedException();
        }

        //-----------------------------------------------------------------------
        private String GetComponentsPropertyName(Implementation.BaseLogicalObject container)
        {
            if (container is Module)
            {
                return "Components";
            }
            if (container is CompoundConnection)
            {
                return "Components";
            }

            throw new NotImplementedException();
        }

        //-----------------------------------------------------------------------
        void RemovedEntriesConnections(ConnectionEntry entry)
        {
            // If the entry has no connection, the null-conditional makes the whole result null and
            // the method returns. Otherwise only links with this entry at either end are taken.
            var connectionEntriesConnections = entry.Connection?.ConnectionEntriesConnections
                .Where(ec => ec.ConnectionEntry1 == entry || ec.ConnectionEntry2 == entry);

            if (connectionEntriesConnections == null)
                return;

            foreach (var connectionEntriesConnection in connectionEntriesConnections)
            {
                // A link already queued is skipped. The comparison with true is needed because a
                // null set yields null here and not false.
                if (removedEntriesConnections?.Contains(connectionEntriesConnection) == true) continue;

                RemoveItem(entry.Connection, connectionEntriesConnection, "ConnectionEntriesConnections");

                if (removedEntriesConnections == null)
                {
                    removedEntriesConnections = new HashSet<ConnectionEntriesConnection>();
                }
                removedEntriesConnections.Add(connectionEntriesConnection);
            }
        }
            
        //-----------------------------------------------------------------------
        internal void RemoveEntry<TEntry>(TEntry entry, bool removeEntryOwnedParts)
            where TEntry : BaseEntry
        {
            // Owned parts are worked out before any removal step, while the entry still has its
            // pins. A part counts only if IsComponentBelongsToEntryEntirely holds for it.
            var ownedParts = removeEntryOwnedParts ? entry.GetParts().Where(part => part.IsComponentBelongsToEntryEntirely(entry)).ToArray() : null;

            // The entry is unmated first, so its entries connection is removed before the entry
            // itself.
            if (entry.EntriesConnection != null)
            {
                EntriesConnectionEditor.UnmateEntries(entry.EntriesConnection);
            }
            // Module entries have their connection cleared, and only if one is set. Connection
            // entries have their links removed. Other entry types skip both steps.
            if (entry is ModuleEntry)
            {
                if (entry.GetConnection() != null)
                {
                    EntryEditor.SetModuleEntryConnection(entry as ModuleEntry, null);
                }
            } 
            else if (entry is ConnectionEntry)
            {
                RemovedEntriesConnections(entry as ConnectionEntry);
            }
            foreach (var pin in entry.GetPins())
            {
                EntryEditor.RemovePinFromEntry(pin, entry);
            }

            // The owner must hold entries of exactly type TEntry, or this cast throws. The
            // property name comes from the owner's type.
            RemoveItem((IContainer<TEntry>)entry.Owner, entry, GetEntriesPropertyName(entry.Owner));
            if (ownedParts != null)
            {
                // Each owned component is removed from its own owner, which need not be the
                // entry's owner.
                ownedParts.Foreach(c => RemoveItem((IContainer<Implementation.Components.Component>)c.Owner, c, GetComponentsPropertyName(c.Owner)));
            }
        }

        //-----------------------------------------------------------------------
        public static ICommand GetCreateEntryInModuleCommand(
            Module module,
            out ModuleEntry entry,
            ModuleEntry etalone = null)
        {
            // A document is required because it supplies the ids for the new entry.
            var document = module.Document;
            var mc = new MultiCommand();

            // The entry is built here and handed back through the out parameter. Adding it to the
            // module's "Entries" collection is left to the returned command.
            entry = new ModuleEntry(document.GenObjectId());

            if (etalone != null)
            {
                // Passes the document's id generator itself, not one id, so Assign can draw new
                // ids while copying from etalone.
                entry.Assign(etalone, document.GenObjectId);
            }

            mc.AddCommand(new AddOrRemoveLogicalObjectCommand<ModuleEntry>(module, entry, AddOrRemoveOperation.Add, "Entries"));

            return mc;
        }
    }
}
