/*
 * Serialization shape for connections that hold their own components and entries, shared by the
 * cable and harness data. GetDataFromObject snapshots the source, components, entries, pin-entry
 * map and both connection lists into arrays. SetDataToObject rebuilds them in dependency order: it
 * adds components and entries first, then resolves pin and entry ids through lookup tables built
 * lazily from what was just added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("CompoundConnection")]
    internal abstract class CompoundConnectionData : LogicalConnectionData
    {
        public ExternalDataSourceData Source { get; set; }
        public ComponentData[] Components { get; set; }
        public ConnectionEntryData[] Entries { get; set; }
        public EntryPinMapData EntryPinMap { get; set; }
        public EntriesConnectionData[] EntriesConnections { get; set; }
        public ConnectionEntriesConnectionData[] ConnectionEntriesConnections { get; set; }

        /// <summary>
        /// Every collection is written as an array, so a connection with no components serializes
        /// an empty array.
        /// </summary>
        protected void GetDataFromObject(CompoundConnection obj)
        {
            base.GetDataFromObject(obj);

            Source = ExternalDataSourceData.FromObject(obj.Source);
            Components = obj.Components.Select(c => ComponentData.FromObject(c)).ToArray();
            Entries = obj.Entries.Select(e => ConnectionEntryData.FromObject(e)).ToArray();
            EntryPinMap = EntryPinMapData.FromObject(obj.EntryPinMap);
            EntriesConnections = obj.EntriesConnections.Select(ec => EntriesConnectionData.FromObject(ec)).ToArray();
            ConnectionEntriesConnections = obj.ConnectionEntriesConnections.Select(cec => ConnectionEntriesConnectionData.FromObject(cec)).ToArray();
        }

        protected void SetDataToObject(CompoundConnection obj, LogicalDocument document)
        {
            // Resolves to the inherited LogicalConnection overload, which applies parameters and
            // designator before the compound parts.
            SetDataToObject(obj);

            Source.SetDataToObject(obj.Source);
            // Each array section is optional on load; a null section adds nothing.
            if (Components != null)
            {
                obj.AddRange(Components.Select(componentData => componentData.ToObject()));
            }
            if (Entries != null)
            {
                obj.AddRange(Entries.Select(entryData => entryData.ToObject()));
            }

            // Cache pins and entries for pin-entry map and entry-entry connections
            IDictionary<int, Pin> connectionPins = null;
            IDictionary<int, ConnectionEntry> connectionEntries = null;

            // Pin-entry map
            if (EntryPinMap != null)
            {
                // Components and entries must already be added, because the tables are built from
                // obj's current contents. A pin or entry id missing from them throws
                // KeyNotFoundException during mapping.
                GetConnectionPins(obj, ref connectionPins);
                GetConnectionEntries(obj, ref connectionEntries);

                EntryPinMap.ToObject(obj.EntryPinMap,
                    pinId => connectionPins[pinId],
                    entryId => connectionEntries[entryId]
                    );
            }

            // Entry-entry connections
            if (EntriesConnections != null)
            {
                GetConnectionEntries(obj, ref connectionEntries);

                // Ids of entries inside this connection come from the local table. Any other id is
                // looked up in the whole document and cast to BaseEntry, so an entry-entry
                // connection can reach entries outside the compound connection.
                Func<int, BaseEntry> getEntry = id =>
                    {
                        ConnectionEntry connectionEntry;
                        return connectionEntries.TryGetValue(id, out connectionEntry) ? connectionEntry : (BaseEntry)document.GetItemById(id);
                    };

                obj.AddRange(EntriesConnections.Select(ec => ec.ToObject(getEntry)));
            }

            // Entry-entries connections
            if (ConnectionEntriesConnections != null)
            {
                GetConnectionEntries(obj, ref connectionEntries);
                // Unlike the entry-entry case, these connections resolve only against the
                // connection's own entries.
                Func<int, ConnectionEntry> getEntry = id => connectionEntries[id];

                obj.AddRange(ConnectionEntriesConnections.Select(cec => cec.ToObject(getEntry)));
            }
        }

        /// <summary>
        /// Builds the pin table at most once per load, from the pins of all components keyed by pin
        /// Id; ToDictionary throws ArgumentException if two pins share an Id.
        /// </summary>
        private static void GetConnectionPins(CompoundConnection connection, ref IDictionary<int, Pin> connectionPins)
        {
            if (connectionPins == null)
            {
                connectionPins = connection.Components.SelectMany(c => c.Pins).ToDictionary(pin => pin.Id);
            }
        }

        /// <summary>
        /// Same lazy pattern for entries; the ref parameter lets all three sections share one
        /// table.
        /// </summary>
        private static void GetConnectionEntries(CompoundConnection connection, ref IDictionary<int, ConnectionEntry> connectionEntries)
        {
            if (connectionEntries == null)
            {
                connectionEntries = connection.Entries.ToDictionary(entry => entry.Id);
            }
        }
    }
}
