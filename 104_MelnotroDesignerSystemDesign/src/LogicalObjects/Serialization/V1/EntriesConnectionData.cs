/*
 * Converts an entries connection to and from a flat form that holds the ids of its two entries and
 * its physical connections. Saving reads the entry ids, then checks that every pin used by a
 * physical connection belongs to one of the two entries. Loading resolves the entry ids through a
 * lookup supplied by the caller and mates the entries. It then rebuilds the physical connections
 * against the pins of those two entries, found by pin id.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
    using Serialization.V1.PhysicalConnections;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="EntriesConnection"/>.
    /// </summary>
    [LogicalItemTypeSerialization("EntriesConnection")]
    internal class EntriesConnectionData : BaseLogicalObjectData
    {
        #region Properties

        public int Entry1 { get; set; }
        public int Entry2 { get; set; }
        public PhysicalConnectionData[] PhysicalConnections { get; set; }
        #endregion

        #region Conversions

        internal static EntriesConnectionData FromObject(EntriesConnection obj)
        {
            // Only the entry ids are set here; the base id and the physical connections are filled
            // by GetDataFromObject below.
            var result = new EntriesConnectionData { Entry1 = obj.Entry1.Id, Entry2 = obj.Entry2.Id };
            result.GetDataFromObject(obj);
            return result;
        }

        internal EntriesConnection ToObject(Func<int, BaseEntry> getEntry)
        {
            // getEntry must resolve both stored ids. Mating runs before the physical connections
            // are added back.
            var result = new EntriesConnection(this.Id, getEntry(this.Entry1), getEntry(this.Entry2));
            EntriesConnectionHelper.MateEntries(result);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Data operations

        protected void GetDataFromObject(EntriesConnection obj)
        {
            base.GetDataFromObject(obj);
            var entriesPins = new HashSet<Pin>(EntryHelper.GetPins(obj.Entry1).Concat(EntryHelper.GetPins(obj.Entry2)));
            // Null pins are ignored; any other pin that is found on neither entry aborts the save
            // with ArgumentOutOfRangeException.
            if (obj.PhysicalConnections
                .SelectMany(pc => pc.Pins)
                .Any(pin => pin != null && !entriesPins.Contains(pin)))
            {
                throw new ArgumentOutOfRangeException();
            }

            this.PhysicalConnections = obj.PhysicalConnections.Select(pc => PhysicalConnectionData.FromObject(pc)).ToArray();
        }

        protected void SetDataToObject(EntriesConnection obj)
        {
            base.SetDataToObject(obj);
            // A null array, as when the field was absent from the stored form, leaves the
            // connection with no physical connections.
            if (this.PhysicalConnections != null)
            {
                // Pins are keyed by numeric id. Two pins with the same id across both entries make
                // ToDictionary throw, and a stored pin id found on neither entry makes getPin
                // throw KeyNotFoundException.
                IDictionary<int, Pin> entriesPins = EntryHelper.GetPins(obj.Entry1)
                    .Concat(EntryHelper.GetPins(obj.Entry2))
                    .ToDictionary(pin => pin.Id);
                Func<int, Pin> getPin = pinId => entriesPins[pinId];
                obj.AddRange(this.PhysicalConnections.Select(pc => pc.ToObject(getPin)));
            }
        }
        #endregion
    }
}
