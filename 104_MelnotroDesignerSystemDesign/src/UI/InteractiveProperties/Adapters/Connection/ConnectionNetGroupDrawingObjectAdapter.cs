/*
 * Exposes one entries connection inside a connection group to the interactive property UI. It
 * reads and changes the connection's two end entries, lists the entries each end may take, builds
 * adapters for the group's nets, and switches a detail view that is stored as a bookmark. Entry
 * choices travel as KeyValuePair items keyed by entry id, with EmptyId standing for no entry. A
 * setter turns the id back into an entry, runs an editor command through the document's command
 * context, moves any bookmark from the old entry pair to the new pair, and then sends a change
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;

using DrawingPrimitiveChangedMessage = Melnotro.Designer.SystemDesign.UI.InteractiveProperties.DrawingPrimitiveChangedMessage;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection
{
    public class ConnectionNetGroupDrawingObjectAdapter : DrawingObjectSupplementalAdapter<PhysicalConnectionWrapper>,
        IDrawingObjectConnectionNetGroup
    {
        /// <summary>
        /// Bookmarks are keyed by the (from, to) entry pair, so any change to either end has to
        /// carry the bookmark along.
        /// </summary>
        private readonly BookmarkManager<ConnectionEntry> bookmarkManager;

        /// <summary>
        /// First option in both entry lists, and what the getters return when an end has no entry.
        /// </summary>
        public static readonly KeyValuePair EmptyEntry = new KeyValuePair
        {
            Key = EmptyId,
            Value = "No Mated Entry"
        };

        /// <summary>
        /// Sentinel key for no entry; SetConnectionEntry turns it into a null entry passed to the
        /// command.
        /// </summary>
        private const int EmptyId = int.MinValue;
        private const string NetGroupName = "group";

        private readonly ConnectionGroupDrawingDocumentItem connectionGroupItem;
        private readonly ConnectionEntriesConnection entriesConnection;

        public ConnectionNetGroupDrawingObjectAdapter(ConnectionGroupDrawingDocumentItem host,
            BookmarkManager<ConnectionEntry> bookmarkManager, ConnectionEntriesConnection entryConnection) : base(host)
        {
            this.connectionGroupItem = host;
            // Stays null when the host or its document is missing; the message sends below guard
            // with ?. for that case.
            this.DocumentContext = host?.Document?.Context;
            this.entriesConnection = entryConnection;
            this.bookmarkManager = bookmarkManager;
        }

        public int Order { get; set; }

        private IDocumentContext DocumentContext { get; }

        private ICommandContext CommandContext => this.DocumentContext.CommandContext;

        public int GetId()
        {
            return this.entriesConnection.Id;
        }

        public string GetDesignator()
        {
            // Joins the group designator and Order, e.g. "J1" with Order 3 gives "J1.3"; with no
            // host it gives ".3".
            return string.Format("{0}.{1}", this.connectionGroupItem?.Designator ?? string.Empty, this.Order);
        }

        public string GetNetGroupName()
        {
            return NetGroupName;
        }

        public object GetEntryFrom()
        {
            return this.GetEntryKeyValuePair(this.entriesConnection.ConnectionEntry1);
        }

        public void SetEntryFrom(object value)
        {
            // true marks this as the from end, so the bookmark update puts the chosen entry in the
            // from position.
            this.SetConnectionEntry(this.entriesConnection.ConnectionEntry1, value,
                entry =>CompoundConnectionEditor .GetSetConnectionEntry1Command(this.PropertyCommandService, entriesConnection,
                    entry), true);
        }

        public object GetEntryTo()
        {
            return this.GetEntryKeyValuePair(this.entriesConnection.ConnectionEntry2);
        }

        public void SetEntryTo(object value)
        {
            this.SetConnectionEntry(this.entriesConnection.ConnectionEntry2, value,
                entry => CompoundConnectionEditor.GetSetConnectionEntry2Command(this.PropertyCommandService, entriesConnection,
                    entry), false);
        }

        /// <summary>
        /// Shared by both entry setters; commandGenerator builds the editor command for the chosen
        /// entry, or for null when no entry is chosen.
        /// </summary>
        private void SetConnectionEntry(ConnectionEntry connectionEntry, object entryPair,
            Func<ConnectionEntry, ICommand> commandGenerator, bool isFromEntry)
        {
            if (entryPair == null)
            {
                return;
            }

            var pair = (KeyValuePair) entryPair;
            // Choosing no entry for an end that is already empty does nothing: no command and no
            // message.
            if (connectionEntry == null && pair.Key == EmptyId)
            {
                return;
            }

            ConnectionEntry entry = null;
            if (pair.Key != EmptyId)
            {
                // An id not found among the connection's entries leaves entry null, which is then
                // handled like the empty choice.
                entry = this.entriesConnection.Connection.GetConnectionEntries()
                    .FirstOrDefault(e => e.Id == pair.Key);
            }

            // When the generator returns no command, nothing runs: there is no bookmark update and
            // no message.
            var command = commandGenerator(entry);
            if (command != null)
            {
                // The command replaces ConnectionEntry1 or ConnectionEntry2, so the old pair must
                // be saved first or the bookmark could no longer be found.
                var oldFrom = this.entriesConnection.ConnectionEntry1;
                var oldTo = this.entriesConnection.ConnectionEntry2;
                this.CommandContext?.Execute(command);
                // Bookmark is looked up with the entries read before the command ran.
                if (this.bookmarkManager?.IsBookmarkExist(oldFrom,
                        oldTo) == true)
                {
                    // The changed end takes the chosen entry and the other end is re-read after
                    // the command, e.g. setting To to entry 7 while From is entry 4 moves the
                    // bookmark from (4, old) to (4, 7).
                    var from = isFromEntry
                        ? entry
                        : this.entriesConnection.ConnectionEntry1;
                    var to = !isFromEntry
                        ? entry
                        : this.entriesConnection.ConnectionEntry2;
                    this.bookmarkManager.UpdateBookmark(oldFrom,
                        oldTo, from, to);
                }

                // Sent after every executed command, whether or not a bookmark existed.
                this.DocumentContext?.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
        }

        /// <summary>
        /// Turns an entry into a list item with its id as key and converter text as value; a null
        /// entry becomes EmptyEntry.
        /// </summary>
        private KeyValuePair GetEntryKeyValuePair(BaseEntry entry)
        {
            if (entry == null)
            {
                return EmptyEntry;
            }

            return new KeyValuePair
            {
                Key = entry.Id,
                Value = NetGroupEntryDescriptionConverter.ConvertTo(entry)
            };
        }

        /// <summary>
        /// Builds the list in this order: the empty option, then the current from entry if there is
        /// one, then the other available entries. For example, with current id 4 and available ids
        /// 4 and 5, the result is [empty, 4, 5], because the filter stops the current entry from
        /// appearing twice.
        /// </summary>
        public KeyValuePair[] GetFromEntries()
        {
            var pairs = new List<KeyValuePair>();
            pairs.Add(EmptyEntry);
            var from = (KeyValuePair) this.GetEntryFrom();
            if (from.Key != EmptyEntry.Key)
            {
                pairs.Add(from);
            }

            var items = CompoundConnectionEditor.GetAvailableEntries1(this.entriesConnection)
                .Where(e => e.Id != from.Key)
                .Select(e => this.GetEntryKeyValuePair(e));
            pairs.AddRange(items);
            return pairs.ToArray();
        }

        /// <summary>
        /// Same layout as GetFromEntries for the to end, taking candidates from
        /// GetAvailableEntries2.
        /// </summary>
        public KeyValuePair[] GetToEntries()
        {
            var pairs = new List<KeyValuePair>();
            pairs.Add(EmptyEntry);
            var to = (KeyValuePair) this.GetEntryTo();
            if (to.Key != EmptyEntry.Key)
            {
                pairs.Add(to);
            }

            var items = CompoundConnectionEditor.GetAvailableEntries2(this.entriesConnection)
                .Where(e => e.Id != to.Key)
                .Select(e => this.GetEntryKeyValuePair(e));
            pairs.AddRange(items);
            return pairs.ToArray();
        }

        /// <summary>
        /// Builds one net adapter for each wrapper the factory returns for this entries connection.
        /// </summary>
        public IDrawingObjectConnectionNet[] GetGroupNets()
        {
            return PhysicalConnectionWrapperFactory
                .GetEntriesConnections(this.entriesConnection, this.ComponentCompositionService, this.DocumentContext)
                .Select(wrapper => this.CreateConnectionNet(this.connectionGroupItem, wrapper))
                .ToArray();
        }

        private IDrawingObjectConnectionNet CreateConnectionNet(ConnectionGroupDrawingDocumentItem group,
            PhysicalConnectionWrapper wrapper)
        {
            ConnectionNetDrawingObjectAdapter result =
                new ConnectionNetDrawingObjectAdapter(group, wrapper);
            // Imports of the new adapter are satisfied through the composition service before it
            // is returned.
            ComponentCompositionService.SatisfyImportsOnce(result);
            return result;
        }

        /// <summary>
        /// True only when the bookmark manager holds a bookmark for the current entry pair; a null
        /// manager gives false.
        /// </summary>
        public bool GetIsDetailView()
        {
            return this.bookmarkManager?.IsBookmarkExist(this.entriesConnection.ConnectionEntry1,
                       this.entriesConnection.ConnectionEntry2) == true;
        }

        /// <summary>
        /// Adds or removes the bookmark for the current entry pair; with a null manager nothing
        /// happens.
        /// </summary>
        public void SetIsDetailView(bool value)
        {
            if (value)
            {
                this.bookmarkManager?.AddBookmark(this.entriesConnection.ConnectionEntry1,
                    this.entriesConnection.ConnectionEntry2);
            }
            else
            {
                this.bookmarkManager?.RemoveBookmark(this.entriesConnection.ConnectionEntry1,
                    this.entriesConnection.ConnectionEntry2);
            }
        }
    }
}
