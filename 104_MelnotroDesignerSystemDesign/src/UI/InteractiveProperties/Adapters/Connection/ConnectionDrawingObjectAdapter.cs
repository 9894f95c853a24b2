/*
 * Exposes a connection group drawing item to the Rt_SystemDesign.IConnectionDrawingObject
 * interface, building child adapters for its entries, net groups and nets, and answering reads
 * about its designator, sources, type and line style. Edits such as adding or removing wires,
 * nets, net groups or entry parts are turned into commands and run through the document's
 * CommandContext. Net group adapters all share one lazily created BookmarkManager. AddPartToEntry
 * only acts after SetSelectedEntry has stored an entry, so the selected entry must be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.ExternalData;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.Services.Compare;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands.Interfaces;

// ReSharper disable once CheckNamespace
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection
{
    public class ConnectionDrawingObjectAdapter : LineStyleHolderDrawingObjectAdapter<ConnectionGroupDrawingDocumentItem>, Rt_SystemDesign.IConnectionDrawingObject
    {
        /// <summary>
        /// Only harness and cable connections make ShowEntries true, so GetConnectionEntries
        /// returns an empty list for every other connection type.
        /// </summary>
        private static readonly RT_SystemDesign.ECO.TSdConnectionType[] ShowEntriesConnectionTypes = {RT_SystemDesign.ECO.TSdConnectionType.HarnessConnection, RT_SystemDesign.ECO.TSdConnectionType.CableConnection};
        private readonly LinkedPropertyDocumentItem designatorProperty;
        private readonly ConnectionGroupDrawingDocumentItem item;
        /// <summary>
        /// Created on first read of BookmarkManager and then reused, so every net group adapter
        /// built in GetConnectionNetGroups receives the same instance.
        /// </summary>
        private Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.BookmarkManager<ConnectionEntry> bookmarkManager;
        /// <summary>
        /// Holds the entry last passed to SetSelectedEntry; AddPartToEntry does nothing while it is
        /// null.
        /// </summary>
        private Rt_SystemDesign.IDrawingObjectConnectionEntry currentEntry;

        public ConnectionDrawingObjectAdapter(ConnectionGroupDrawingDocumentItem host, DrawingDocumentAdapter document)
            : base(host, host.LogicalConnection, document)
        {
            item = host;
            // SingleOrDefault gives null when the host has no designator child and throws if it
            // has more than one; GetDesignator passes this value on to GetLinkedPropertySource.
            designatorProperty = host.Children.OfType<LinkedPropertyDocumentItem>().SingleOrDefault(p => p.Group == LinkedPropertyGroupType.Designator);
        }

        protected BookmarkManager<ConnectionEntry> BookmarkManager => bookmarkManager ?? (bookmarkManager = new BookmarkManager<ConnectionEntry>());

        /// <summary>
        /// A null logical connection counts as not showing entries rather than throwing.
        /// </summary>
        public bool ShowEntries => LogicalConnection != null && ShowEntriesConnectionTypes.Contains(LogicalConnection.ConnectionType);

        private LogicalConnection LogicalConnection => item.LogicalConnection;

        #region IConnectionDrawingObject Impl

        public Rt_SystemDesign.IDrawingObjectConnectionNetGroup[] GetConnectionNetGroups()
        {
            // Connections that are neither harness nor cable have no net groups, so an empty array
            // is returned before the cast below.
            if (LogicalConnection.IsHarnessOrCable() == false)
            {
                return new Rt_SystemDesign.IDrawingObjectConnectionNetGroup[0];
            }

            // The cast throws InvalidCastException if a harness or cable connection is not a
            // CompoundConnection.
            var entry = ((CompoundConnection)LogicalConnection).ConnectionEntriesConnections.ToArray();


            var connectionNetGroup = new List<ConnectionNetGroupDrawingObjectAdapter>();
            // Order is the 1-based position of the group, so the third entries connection gets
            // Order 3.
            for (var i = 0; i < entry.Count(); i++)
            {
                var item = entry[i];
                var connection = new ConnectionNetGroupDrawingObjectAdapter(Model, BookmarkManager, item);
                // Each adapter has its imports satisfied through composition before it is
                // configured and returned.
                ComponentCompositionService.SatisfyImportsOnce(connection);
                connection.Order = i + 1;
                connectionNetGroup.Add(connection);
                
            }

            return connectionNetGroup.OfType<Rt_SystemDesign.IDrawingObjectConnectionNetGroup>().ToArray();

        }

        public Rt_SystemDesign.IDrawingObjectConnectionEntry[] GetConnectionEntries()
        {
            if (ShowEntries == false)
            {
                return CollectionHelper.Empty<Rt_SystemDesign.IDrawingObjectConnectionEntry>();
            }

            // Collects connection points from all ConnectionDocumentItem children, drops points
            // with no logical object, and uses Distinct so a point shared by several children
            // appears once.
            ConnectionPointDocumentItem[] visualEntries = item.Children.OfType<ConnectionDocumentItem>().SelectMany(c => c.ConnectionPoints).Where(c => c.LogicalObject != null).Distinct().ToArray();

            var res = new List<ConnectionEntryDrawingObjectAdapter>();

            // ToArray takes a snapshot of the entries, and OfType skips any entry that is not a
            // ConnectionEntry.
            foreach (var logicalEntry in GetEntries().ToArray().OfType<ConnectionEntry>())
            {
                // visualEntry is null when no drawn point refers to this entry, and the adapter is
                // then built with null; SingleOrDefault throws if two distinct points refer to the
                // same entry.
                ConnectionPointDocumentItem visualEntry = visualEntries.SingleOrDefault(visual => visual.LogicalObject == logicalEntry);
                res.Add(CreateEntryAdapter(logicalEntry, visualEntry));
                // Linked-property children are invalidated only when a drawn point exists for the
                // entry.
                visualEntry?.InvalidateChildren(DrawingDocumentItemType.LinkedProperty);
            }

            return res.OfType<Rt_SystemDesign.IDrawingObjectConnectionEntry>().ToArray();
        }

        private ConnectionNetDrawingObjectAdapter CreateConnectionAdapter(PhysicalConnectionWrapper connection)
        {
            var res = new ConnectionNetDrawingObjectAdapter(item, connection);
            ComponentCompositionService.SatisfyImportsOnce(res);
            return res;
        }

        private ConnectionEntryDrawingObjectAdapter CreateEntryAdapter(ConnectionEntry logicalEntry, ConnectionPointDocumentItem visualEntry)
        {
            var res = new ConnectionEntryDrawingObjectAdapter(item, logicalEntry, visualEntry);
            ComponentCompositionService.SatisfyImportsOnce(res);
            return res;
        }

        public Rt_SystemDesign.IDrawingObjectConnectionNet[] GetConnectionNets()
        {
            // With no logical connection or no owning document there is no context for the wrapper
            // factory, so an empty array is returned.
            if (LogicalConnection == null || item.Document == null)
            {
                return new Rt_SystemDesign.IDrawingObjectConnectionNet[0];
            }

            var comparer = new AlphanumericComparator();
            // Wrappers are snapshotted, wrapped in net adapters, and then sorted by designator
            // string using the AlphanumericComparator.
            return PhysicalConnectionWrapperFactory.GetConnectionConnections(LogicalConnection, ComponentCompositionService, item.Document.Context)
                                    .ToArray()
                                    .Select(CreateConnectionAdapter)
                                    .OfType<Rt_SystemDesign.IDrawingObjectConnectionNet>()
                                    .OrderBy(adapter => adapter.GetDesignator(), comparer)
                                    .ToArray();
        }

        public RT_SystemDesign.ECO.TSdConnectionType GetConnectionType()
        {
            return item.ConnectionType;
        }

        public IEnumerable<BaseEntry> GetEntries()
        {
            return LogicalConnection.GetEntries();
        }

        public Rt_SystemDesign.ILinkedPropertySource GetDesignator()
        {
            // The cast throws if the returned source is not this adapter type. Pointing
            // CustomSource at the model's logical connection and the set expression at Designator
            // makes edits write to that connection's Designator.
            var linkedDesignator = (LinkedPropertySourceAdapter<ConnectionGroupDrawingDocumentItem, LogicalConnection>)GetLinkedPropertySource<LogicalConnection>(designatorProperty);
            linkedDesignator.CustomSource = Model.LogicalConnection;
            linkedDesignator.SourceCustomSetExpression = x => x.Designator;

            return linkedDesignator;
        }

        public int GetNumberOfConnections()
        {
            return LogicalConnection.ConnectionCount();
        }

        public override Rt_SystemDesign.ObjectType GetPrimitiveType()
        {
            return Rt_SystemDesign.ObjectType.BaseConnectionGroup;
        }

        public void SetSelectedEntry(Rt_SystemDesign.IDrawingObjectConnectionEntry selectedEntry)
        {
            currentEntry = selectedEntry;
        }

        public string GetSource()
        {
            return item.Source;
        }

        public void SetSource(string value)
        {
            // The change goes through the base ExecutePropertyChangeCommand helper instead of
            // assigning item.Source directly.
            ExecutePropertyChangeCommand(item, c => c.Source, value);
        }

        public string[] GetSources()
        {
            LogicalConnection con = LogicalConnection;
            // A connection that is not an IExternalDataConsumer returns null, while a consumer
            // whose project cannot be found returns an empty array, so callers see two different
            // "no sources" results.
            if (!(con is IExternalDataConsumer))
            {
                return null;
            }

            var document = item.Document;
            RT_Workspace.IProject project = EdpHelper.GetProjectByDocumentFileName(document.FileName);
            if (project == null)
            {
                return CollectionHelper.Empty<string>();
            }

            // Candidates are the relative paths of the project's "HarnessProject" documents plus
            // the non-empty source projects already used by connections of the same type in this
            // document.
            IEnumerable<string> relativePaths = EdpObjectHelper.GetRelativeDocumentPaths(project, document.FileName, new[] { "HarnessProject" }, null);
            IEnumerable<string> sources = document.LogicalDocument.Connections.Where(c => c.ConnectionType == con.ConnectionType).OfType<IExternalDataConsumer>().Select(c => c.Source.SourceProject).Where(s => !string.IsNullOrEmpty(s));

            // Distinct uses default string equality, which is ordinal and case-sensitive, so paths
            // that differ only in case both remain.
            return relativePaths.Concat(sources).Distinct().ToArray();
        }

        public void SetConnectionType(RT_SystemDesign.ECO.TSdConnectionType connectionType)
        {
        }

        public override void SetLineStyle(Rt_SystemDesign.LineStyle lineStyle)
        {
            // The nullable comparison is false for a null id, so null stays null; 0 and negative
            // ids become null, for example -1 becomes null and 3 is kept.
            if ((int?)lineStyle.ThicknessPresetId <= 0)
            {
                lineStyle.ThicknessPresetId = null;
            }

            ExecutePropertyChangeCommand(item, c => c.LineStyle, LineStyleConverter.ConvertFrom(lineStyle));
        }

        public string GetSourceRelativePath(string fileName)
        {
            // If there is no graphical document, null is passed as the base path.
            return PathHelper.GetRelativePath(GetGraphicalDocument()?.GetServerDocument().GetFileName(), fileName);
        }

        public override Rt_SystemDesign.LineThicknessPreset[] GetLineThicknessPresets()
        {
            // The only preset has Id 0, which SetLineStyle turns into a null preset id.
            return new[] {
            new Rt_SystemDesign.LineThicknessPreset {
                Id = 0, IsSystem = false, Name = "Default", Thickness = RenderingDefaults.Connection.DefaultLineThickness } };
        }

        public void AddWire()
        {
            // The editor may return no command, and then nothing runs; a null Document also skips
            // execution.
            ICommand command = PhysicalConnectionEditor.GetCreateConnectionCommand(PropertyCommandService, LogicalConnection);
            if (command != null)
            {
                Document?.CommandContext.Execute(command);
            }
        }

        public bool CanAddWire()
        {
            // True only with at least two module entries; a null connection or null entry list
            // makes the lifted comparison false.
            return LogicalConnection?.ModuleEntries?.Count > 1;
        }

        public void RemoveWire(int key)
        {
            // key is a physical connection Id, and an unknown key leaves the connection unchanged.
            PhysicalConnection connection = LogicalConnection.GetPhysicalConnections().FirstOrDefault(c => c.Id == key);
            if (connection != null)
            {
                ICommand command = PhysicalConnectionEditor.GetRemoveConnectionCommand(PropertyCommandService, connection);
                if (command != null)
                {
                    Document?.CommandContext.Execute(command);
                }
            }
        }

        public void AddPartToEntry()
        {
            // Requires a prior SetSelectedEntry call; a non-compound connection or an entry id
            // that no longer matches makes this a no-op.
            if (currentEntry != null && Document != null)
            {
                var connection = LogicalConnection as CompoundConnection;
                ConnectionEntry entry = connection?.Entries.FirstOrDefault(e => e.Id == currentEntry.GetEntryId());
                if (entry != null)
                {
                    LogicalConnectionEditorEx.AddPartToEntry(entry, PropertyCommandService, Document.CommandContext);
                }
            }
        }

        public void RemovePartFromEntry(int key)
        {
            var connection = LogicalConnection as CompoundConnection;
            // key is a ConnectionEntry Id; an unknown id, a non-compound connection or a missing
            // document does nothing.
            ConnectionEntry entry = connection?.Entries.FirstOrDefault(e => e.Id == key);
            if (entry != null && Document != null)
            {
                LogicalConnectionEditorEx.RemovePartFromEntry(entry, PropertyCommandService, Document.CommandContext);
            }
        }

        public override void SetThicknessPresetId(object value)
        {
        }

        /// <summary>
        /// Null whenever the logical connection is not a CompoundConnection.
        /// </summary>
        private CompoundConnection CompoundConnection => LogicalConnection as CompoundConnection;

        public void AddNetGroup()
        {
            ICommand command = CompoundConnectionEditor.GetAddEntriesConnectionCommand(PropertyCommandService, CompoundConnection);
            Document?.CommandContext.Execute(command);
        }

        public void RemoveNetGroup(int key)
        {
            // key is an entries connection Id, and an unknown key does nothing.
            var connectionEntriesConnection = CompoundConnection.ConnectionEntriesConnections.FirstOrDefault(e => e.Id == key);
            if (connectionEntriesConnection != null)
            {
                ICommand command = CompoundConnectionEditor.GetRemoveEntriesConnectionCommand(PropertyCommandService, connectionEntriesConnection);
                Document?.CommandContext.Execute(command);
            }
        }

        public void AddNet(int key)
        {
            var editor = new CompoundConnectionEditor(PropertyCommandService, null);
            // An existing entries connection with the given Id is reused; otherwise the editor
            // creates a new one, and the internal connection is added to whichever group was
            // chosen.
            ConnectionEntriesConnection newEntriesConnection = CompoundConnection.ConnectionEntriesConnections.FirstOrDefault(e => e.Id == key) ?? editor.AddEntriesConnection(CompoundConnection, false);
            editor.AddInternalConnection(newEntriesConnection, CompoundConnection);
            // All commands gathered by the editor are passed to the command context in one Execute
            // call.
            Document?.CommandContext.Execute(editor.Commands);
        }

        public void RemoveNet(int key)
        {
            // key is the Id of an internal connection of the compound connection, and an unknown
            // key does nothing.
            PhysicalConnection internalConnection = CompoundConnection.GetInternalConnections().FirstOrDefault(c => c.Id == key);
            if (internalConnection != null)
            {
                ICommand command = CompoundConnectionEditor.RemoveInternalConnection(PropertyCommandService, internalConnection);
                Document?.CommandContext.Execute(command);
            }
        }

        #endregion
    }
}
