/*
 * Builds the commands that mate two entries through an EntriesConnection kept in a logical
 * connection's "EntriesConnections" collection, and the commands that undo such a mating. Mating
 * adds the new EntriesConnection and then has PhysicalConnectionEditor mate the pins of both
 * entries. Unmating removes the EntriesConnection from its owner and has ConflictEditor remove the
 * conflicts recorded for the pins of both entries. The static methods create a short-lived editor,
 * run these steps and return the collected commands as one command. Other editors also call the
 * instance methods, passing their own AddCommand as the sink.
 */
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Extensions;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    //-----------------------------------------------------------------------------
    internal class EntriesConnectionEditor : BaseLogicalObjectEditor
    {
        /// <summary>
        /// Holds the entries connections this editor instance has already queued for removal. It
        /// keeps a second remove command from being queued for the same connection, for example
        /// when both entries of one pair are unmated.
        /// </summary>
        private readonly HashSet<EntriesConnection> unmatedEntries = new HashSet<EntriesConnection>();
        private PhysicalConnectionEditor physicalConnectionEditor;
        private ConflictEditor conflictEditor;

        //-----------------------------------------------------------------------
        internal EntriesConnectionEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        { }

        //-----------------------------------------------------------------------
        private PhysicalConnectionEditor PhysicalConnectionEditor
        {
            get
            {
                if (physicalConnectionEditor == null)
                {
                    physicalConnectionEditor = new PhysicalConnectionEditor(PropertyCommandService, AddCommand);
                }
                return physicalConnectionEditor;
            }
        }

        //-----------------------------------------------------------------------
        private ConflictEditor ConflictEditor
        {
            get
            {
                if (conflictEditor == null)
                {
                    conflictEditor = new ConflictEditor(PropertyCommandService, AddCommand);
                }
                return conflictEditor;
            }
        }

        //-----------------------------------------------------------------------
        private String GetEntriesConnectionsPropertyName(Implementation.BaseLogicalObject container)
        {
            // Both supported container types use the same property name. Any other owner type
            // throws NotImplementedException, which also stops UnmateEntries and MateEntries.
            if (container is SimpleConnection)
            {
                return "EntriesConnections";
            }
            if (container is CompoundConnection)
            {
                return "EntriesConnections";
            }

            throw new NotImplementedException();
        }     

        //-----------------------------------------------------------------------
        internal void MateEntries(BaseEntry entry1, BaseEntry entry2, LogicalConnection logicalConnection, 
            Implementation.LogicalDocument document)
        {
            // The logical connection must implement IContainer<EntriesConnection>; otherwise this
            // cast throws InvalidCastException before any command is added.
            var connectionEditor = (IContainer<EntriesConnection>)logicalConnection;
            // Each new EntriesConnection takes a fresh id from the document.
            var entriesConnection = new EntriesConnection(document.GenObjectId(), entry1, entry2);
            AddCommand(new AddOrRemoveEntriesConnectionCommand(connectionEditor, entriesConnection, AddOrRemoveOperation.Add, 
                GetEntriesConnectionsPropertyName(logicalConnection)));

            // The pins are mated only after the add command is queued, and the new
            // EntriesConnection is passed as the link between them.
            PhysicalConnectionEditor.MatePins(entriesConnection.Entry1.GetPins(), entriesConnection.Entry2.GetPins(),
                entriesConnection, logicalConnection, document);
        }

        //-----------------------------------------------------------------------
        internal void MateEntries(BaseEntry[] entries1, BaseEntry[] entries2, LogicalConnection connection, Implementation.LogicalDocument document,
            Action<BaseEntry, BaseEntry> onEntriesMate = null)
        {
            // Entries are paired by index up to the longer array, and missing positions become
            // null. Example: with 3 entries on one side and 2 on the other, at i = 2 entry2 is
            // null, so entry1 is only unmated and is not mated to anything.
            int maxCount = Math.Max(entries1.Length, entries2.Length);
            for (int i = 0; i < maxCount; ++i)
            {
                var entry1 = i < entries1.Length ? entries1[i] : null;
                var entry2 = i < entries2.Length ? entries2[i] : null;

                // A pair that is already mated to each other is left as it is, and no commands are
                // added for it.
                if ((entry1?.MatedEntry != null) && (entry1?.MatedEntry == entry2))
                {
                    continue;
                }

                // Both entries lose any previous partner before they are mated again;
                // UnmateEntryIfNeeded ignores null.
                UnmateEntryIfNeeded(entry1);
                UnmateEntryIfNeeded(entry2);

                if ((entry1 != null) && (entry2 != null))
                {
                    MateEntries(entry1, entry2, connection, document);
                    if (onEntriesMate != null)
                    {
                        onEntriesMate(entry1, entry2);
                    }
                }
            }
        }

        //-----------------------------------------------------------------------
        internal void UnmateEntries(EntriesConnection entriesConnection)
        {
            // An entries connection already handled by this editor is skipped, so repeated calls
            // add nothing.
            if (unmatedEntries.Contains(entriesConnection)) return;

            // The owner is cast to IContainer<EntriesConnection>, and its type picks the property
            // name; an unsupported owner throws here.
            AddCommand(new AddOrRemoveEntriesConnectionCommand((IContainer<EntriesConnection>)entriesConnection.Owner,
                entriesConnection, AddOrRemoveOperation.Remove, GetEntriesConnectionsPropertyName(entriesConnection.Owner)));
            unmatedEntries.Add(entriesConnection);

            // Conflicts are cleared for the pins of both entries together, in the entries
            // connection's document.
            var pins = entriesConnection.Entry1.GetPins().Concat(entriesConnection.Entry2.GetPins());
            ConflictEditor.RemoveConflictsByObjects(pins, entriesConnection.Document);
        }

        //-----------------------------------------------------------------------
        internal void UnmateEntryIfNeeded(BaseEntry entry)
        {
            if (entry?.EntriesConnection != null)
            {
                UnmateEntries(entry.EntriesConnection);
            }
        }

        //-----------------------------------------------------------------------
        internal void UnmateEntriesIfNeeded(IEnumerable<BaseEntry> entries)
        {
            // Distinct makes two entries that share one entries connection produce a single
            // removal. Entries without an entries connection are skipped.
            entries
                .Select(e => e.EntriesConnection)
                .Where(entriesConnection => entriesConnection != null)
                .Distinct()
                .Foreach(UnmateEntries);
        }

        //-----------------------------------------------------------------------
        public static ICommand GetMateEntriesCommand(BaseEntry entry1, BaseEntry entry2, LogicalConnection connection,
            bool mateOldMatedEntries, IPropertyCommandService propertyCommandService)
        {
            // The document comes from the connection, and it supplies the id for the new
            // EntriesConnection.
            var document = connection.Document;

            var eConnectionEditor = new EntriesConnectionEditor(propertyCommandService);
            eConnectionEditor.UnmateEntryIfNeeded(entry1);
            eConnectionEditor.UnmateEntryIfNeeded(entry2);

            eConnectionEditor.MateEntries(entry1, entry2, connection, document);

            // Only when requested, and only when both entries report a mated entry at this point,
            // are those two partners mated to each other on the same connection.
            if (mateOldMatedEntries)
            {
                if (entry1.MatedEntry != null && entry2.MatedEntry != null)
                {
                    eConnectionEditor.MateEntries(entry1.MatedEntry, entry2.MatedEntry, connection, document);
                }
            }

            // The returned command bundles every command gathered by this editor, including those
            // from PhysicalConnectionEditor and ConflictEditor.
            return eConnectionEditor.GetMultiCommand();
        }

        //-----------------------------------------------------------------------
        public static ICommand GetUnmateEntriesCommand(IPropertyCommandService propertyCommandService, params BaseEntry[] entries)
        {
            // With no entries passed, no commands are gathered.
            var editor = new EntriesConnectionEditor(propertyCommandService);

            editor.UnmateEntriesIfNeeded(entries);

            return editor.GetMultiCommand();
        }
    }
}
