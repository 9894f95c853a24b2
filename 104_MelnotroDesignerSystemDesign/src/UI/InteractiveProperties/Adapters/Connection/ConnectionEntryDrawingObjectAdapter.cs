/*
 * Presents one connection entry and its connection point to the property panel, reading values
 * from the ConnectionEntry and sending edits as property-change commands instead of assigning
 * them. The constructor caches the point's Designator-group linked property, and that field alone
 * decides whether designator visibility can be read or changed. Mating choices are KeyValuePair
 * items keyed by entry Id and built from the module entries of the entry's connection, with
 * EmptyEntry standing for no mate. SetMated maps a chosen item back to a mate or unmate command
 * and runs it against the host.
 */
using System.Linq;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection
{
    using KeyValuePair = global::Rt_SystemDesign.KeyValuePair;

    public class ConnectionEntryDrawingObjectAdapter :
        DrawingObjectSupplementalAdapter<ConnectionPointDocumentItem>, IDrawingObjectConnectionEntry
    {
        /// <summary>
        /// Key of the EmptyEntry choice; SetMated compares a chosen key with it to recognise an
        /// unmate request.
        /// </summary>
        private const int EmptyId = int.MinValue;

        public static readonly KeyValuePair EmptyEntry = new KeyValuePair
        {
            Key = EmptyId,
            Value = "No Mated Entry"
        };

        /// <summary>
        /// First Designator-group linked property under the connection point, or null when there is
        /// no point or no such child; null disables designator editing and reports it hidden.
        /// </summary>
        private readonly LinkedPropertyDocumentItem connectionPointLinkedProperty;
        private readonly ConnectionEntry entry;
        private readonly LogicalConnection connection;
        private readonly ConnectionPointDocumentItem connectionPoint;
        private readonly ItemsHostDrawingDocumentItem connectionHost;

        /// <summary>
        /// Sets no entry or connection point, so all adapter fields stay null.
        /// </summary>
        public ConnectionEntryDrawingObjectAdapter(ItemsHostDrawingDocumentItem host)
            : base(host)
        {
        }

        public ConnectionEntryDrawingObjectAdapter(ItemsHostDrawingDocumentItem host, ConnectionEntry entry,
            ConnectionPointDocumentItem connectionPoint) : base(host)
        {
            this.connectionPoint = connectionPoint;
            // FirstOrDefault means that when several Designator-group children exist only the
            // first is used.
            if (connectionPoint != null)
                connectionPointLinkedProperty = connectionPoint.Children.OfType<LinkedPropertyDocumentItem>()
                    .FirstOrDefault(i => i.Group == LinkedPropertyGroupType.Designator);

            this.entry = entry;
            // The connection is cached for mate commands; entry must be non-null at this point.
            connection = entry.GetConnection();
            connectionHost = host;
        }

        public string GetDesignator()
        {
            // An entry with a null or empty Designator shows the designators of its parts instead.
            return string.IsNullOrEmpty(entry.Designator)
                ? EntryHelper.GetPartsDesignators(entry)
                : entry.Designator;
        }

        public bool GetDesignatorEnabled()
        {
            return connectionPointLinkedProperty != null;
        }

        public bool GetDesignatorVisible()
        {
            return connectionPointLinkedProperty?.IsVisible ?? false;
        }

        public object GetMated()
        {
            // With no mate the panel gets EmptyEntry, whose text is "No Mated Entry".
            if (entry.MatedEntry == null)
                return EmptyEntry;

            return new KeyValuePair
            {
                Key = entry.MatedEntry.Id,
                Value = HarnessPartConverter.ConvertToMated(entry.MatedEntry)
            };
        }

        public void SetMated(object value)
        {
            // A null selection issues no command.
            if (value == null)
                return;

            ICommand command = null;
            // The value must be a KeyValuePair; any other type makes the cast throw.
            var mated = (KeyValuePair)value;
            if (mated.Key == EmptyId)
            {
                // Picking the empty choice on an entry that has no mate leaves command null, so
                // nothing runs.
                if (entry.MatedEntry != null)
                    command = EntriesConnectionEditor.GetUnmateEntriesCommand(PropertyCommandService, entry);
            }
            else
            {
                // This local shadows the field: this.entry is the entry being edited, and entry is
                // the chosen target, or null when no module entry has that key.
                var entry = GetModuleEntries().FirstOrDefault(c => c.Id == mated.Key);
                command = EntriesConnectionEditor.GetMateEntriesCommand(this.entry, entry, connection, true,
                    PropertyCommandService);
            }

            if (command != null)
                ExecutePropertyChangeCommand(connectionHost, command);
        }

        public KeyValuePair[] GetAvailableModuleEntries()
        {
            // Unlike GetMated, this list has no EmptyEntry item; order follows the connection's
            // ModuleEntries.
            return GetModuleEntries()
                .Select(e => new KeyValuePair
                {
                    Key = e.Id,
                    Value = HarnessPartConverter.ConvertToMated(e)
                }).ToList().ToArray();
        }

        public string GetPart()
        {
            return EntryHelper.GetPartsComments(entry, false);
        }

        public EntryType GetEntryType()
        {
            // Without a connection point this reports EntryType value 0.
            return connectionPoint?.EntryType ?? 0;
        }

        public void SetEntryType(EntryType entryType)
        {
            // Without a connection point the edit is dropped.
            if (connectionPoint != null)
                ExecutePropertyChangeCommand(
                    builder => builder.ChangeEntryType(connectionPoint, entryType));
        }

        public void SetDesignator(string value)
        {
            // The edit goes to DefinedDesignator as a ModuleEntry property command, not to the
            // Designator that GetDesignator reads.
            ExecutePropertyChangeCommand<ConnectionEntry, string>(entry, c => c.DefinedDesignator, value,
                DrawingDocumentItemType.ModuleEntry);
        }

        public void SetDesignatorVisible(bool visible)
        {
            if (connectionPointLinkedProperty != null)
                ExecutePropertyChangeCommand<LinkedPropertyDocumentItem, bool>(connectionPointLinkedProperty,
                    c => c.IsVisible, visible, DrawingDocumentItemType.LinkedProperty);
        }

        private BaseEntry[] GetModuleEntries()
        {
            // Looks up the connection again instead of using the cached field; a null connection
            // yields an empty array.
            return entry.GetConnection()
                ?.ModuleEntries.OfType<BaseEntry>().ToArray() ?? new BaseEntry[0];
        }

        public int GetEntryId()
        {
            // 0 when no entry is set.
            return entry?.Id ?? 0;
        }
    }
}
