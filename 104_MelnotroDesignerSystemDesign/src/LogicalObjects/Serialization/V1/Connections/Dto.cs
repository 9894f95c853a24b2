/*
 * Converts logical connections to and from flat data records. A connection between two entries is
 * stored as the ids of its entries plus records for its physical connections. On load, the pins of
 * those physical connections are restored by id from the pins of the same two entries, so saving
 * first checks that every pin used belongs to one of them. A simple connection may carry an
 * entries connection record, whose module entries are found through the document by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.PhysicalConnections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("ConnectionEntriesConnection")]
    internal class ConnectionEntriesConnectionData : BaseLogicalObjectData
    {
        /// <summary>
        /// Either entry may be missing; a null id leaves that end unset on load.
        /// </summary>
        public int? Entry1 { get; set; }
        public int? Entry2 { get; set; }
        public PhysicalConnectionData[] PhysicalConnections { get; set; }

        internal static ConnectionEntriesConnectionData FromObject(ConnectionEntriesConnection obj)
        {
            var dto = new ConnectionEntriesConnectionData();
            dto.GetDataFromObject(obj);
            return dto;
        }

        internal ConnectionEntriesConnection ToObject(Func<int, ConnectionEntry> getEntry)
        {
            var obj = new ConnectionEntriesConnection(Id);
            SetDataToObject(obj, getEntry);
            return obj;
        }

        protected void GetDataFromObject(ConnectionEntriesConnection obj)
        {
            base.GetDataFromObject(obj);
            Entry1 = obj.ConnectionEntry1?.Id;
            Entry2 = obj.ConnectionEntry2?.Id;

            // The pins of both ends form the set that any physical connection may use; a missing
            // end contributes no pins.
            var entriesPins = new HashSet<Pin>(GetEntryPins(obj.ConnectionEntry1).Concat(GetEntryPins(obj.ConnectionEntry2)));
            // Null pins are skipped. A pin from outside both entries throws
            // ArgumentOutOfRangeException, since the load-side lookup could not find it.
            if (obj.PhysicalConnections.SelectMany(pc => pc.Pins).Any(pin => pin != null && !entriesPins.Contains(pin)))
                throw new ArgumentOutOfRangeException();

            PhysicalConnections = obj.PhysicalConnections
                .Select(PhysicalConnectionData.FromObject).ToArray();
        }

        protected void SetDataToObject(ConnectionEntriesConnection obj, Func<int, ConnectionEntry> getEntry)
        {
            SetDataToObject(obj);
            // Entries must be assigned before the pin dictionary below is built, because the
            // dictionary reads its pins from them.
            if (Entry1 != null)
                obj.ConnectionEntry1 = getEntry((int)Entry1);
            if (Entry2 != null)
                obj.ConnectionEntry2 = getEntry((int)Entry2);

            if (PhysicalConnections != null)
            {
                // ToDictionary throws ArgumentException if the two entries share a pin id. For
                // example, entry pins 5 and 6 plus 9 give keys 5, 6 and 9, and a stored pin id 7
                // would then throw KeyNotFoundException from getPin.
                IDictionary<int, Pin> entriesPins = GetEntryPins(obj.ConnectionEntry1).Concat(GetEntryPins(obj.ConnectionEntry2))
                    .ToDictionary(pin => pin.Id);
                Func<int, Pin> getPin = pinId => entriesPins[pinId];
                obj.AddRange(PhysicalConnections.Select(pc => pc.ToObject(getPin)));
            }
        }

        private static System.Collections.Generic.IEnumerable<Pin> GetEntryPins(ConnectionEntry entry)
        {
            // A null entry yields an empty sequence instead of failing.
            return entry?.GetPins() ?? Enumerable.Empty<Pin>();
        }
    }

    [LogicalItemTypeSerialization("SimpleConnection")]
    internal abstract class SimpleConnectionData : LogicalConnectionData
    {
        public EntriesConnectionData EntriesConnection { get; set; }

        protected void GetDataFromObject(SimpleConnection obj)
        {
            base.GetDataFromObject(obj);
            // A null entries connection is left out of the record, and on load a null record
            // leaves the connection's entries untouched.
            if (obj.EntriesConnection != null)
                EntriesConnection = EntriesConnectionData.FromObject(obj.EntriesConnection);
        }

        protected void SetDataToObject(SimpleConnection obj, LogicalDocument document)
        {
            SetDataToObject(obj);

            if (EntriesConnection != null)
            {
                // The cast throws InvalidCastException if the id names an item that is not a
                // ModuleEntry.
                var getModuleEntry = new Func<int, Implementation.Modules.ModuleEntry>(id => (ModuleEntry)document.GetItemById(id));
                obj.SetEntriesConnection(EntriesConnection.ToObject(getModuleEntry));
            }
        }
    }
}
