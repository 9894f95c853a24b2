/*
 * Converts modules and power ports to and from flat data records. A module record holds its scalar
 * fields, its external source, nested records for its functional blocks, components and entries,
 * and an entry-to-pin map stored by ids. Loading creates the module with its saved Id and adds
 * blocks, components and entries. Only then does it rebuild the pin map, since the map is resolved
 * against the pins and entries just added. The power port record carries nothing beyond the shared
 * base fields.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.ConflictManage;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using FunctionalBlock = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.FunctionalBlock;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    [LogicalItemTypeSerialization("Module")]
    internal class ModuleData : ParametrizedObjectData
    {
        public string Designator { get; set; }
        public string Title { get; set; }
        public bool IsSystem { get; set; }
        public ExternalDataSourceData Source { get; set; }
        public FunctionalBlockData[] FunctionalBlocks { get; set; }
        public ComponentData[] Components { get; set; }
        public ModuleEntryData[] Entries { get; set; }
        public EntryPinMapData EntryPinMap { get; set; }

        internal static ModuleData FromObject(Module obj)
        {
            var dto = new ModuleData();
            dto.GetDataFromObject(obj);
            return dto;
        }

        /// <summary>
        /// The dictionary is handed unchanged to each entry record's ToObject; nothing in this
        /// class reads it.
        /// </summary>
        internal Module ToObject(Dictionary<ModuleEntry, int> moduleEntriesLogicalConnections)
        {
            var module = new Module(this.Id);
            SetDataToObject(module, moduleEntriesLogicalConnections);
            return module;
        }

        private void GetDataFromObject(Module obj)
        {
            base.GetDataFromObject(obj);
            this.Designator = obj.Designator;
            this.Title = obj.Title;
            this.IsSystem = obj.IsSystem;
            Source = ExternalDataSourceData.FromObject(obj.Source);
            FunctionalBlocks = obj.FunctionalBlocks.Select(FunctionalBlockData.FromObject).ToArray();
            Components = obj.Components.Select(ComponentData.FromObject).ToArray();
            Entries = obj.Entries.Select(ModuleEntryData.FromObject).ToArray();
            // The map is saved by value here; its pin and entry references are resolved by id only
            // when it is loaded.
            EntryPinMap = EntryPinMapData.FromObject(obj.EntryPinMap);
        }

        private void SetDataToObject(Module obj, Dictionary<ModuleEntry, int> moduleEntriesLogicalConnections)
        {
            SetDataToObject(obj);
            obj.Designator = Designator;
            obj.Title = Title;
            obj.IsSystem = IsSystem;
            // The source record is written into the Source instance the new module already holds,
            // rather than assigned as a new object.
            Source.SetDataToObject(obj.Source);

            // Each collection is optional; a null array leaves the module without items of that
            // kind.
            if (FunctionalBlocks != null)
                obj.AddRange(FunctionalBlocks.Select(b => b.ToObject()));
            if (Components != null)
                obj.AddRange(Components.Select(p => p.ToObject()));
            if (Entries != null)
                obj.AddRange(Entries.Select(c => c.ToObject(moduleEntriesLogicalConnections)));
            // The map must be restored last, because its lookups read obj.Components and
            // obj.Entries, which are filled in above.
            if (EntryPinMap != null)
            {
                // Pins of all components are keyed by Id. A duplicate pin id throws
                // ArgumentException here, and an id in the map that is not among them throws
                // KeyNotFoundException from the lookup.
                var pins = obj.Components.SelectMany(c => c.Pins).ToDictionary(pin => pin.Id);
                var entries = obj.Entries.ToDictionary(entry => entry.Id);
                EntryPinMap.ToObject(obj.EntryPinMap, pinId => pins[pinId], entryId => entries[entryId]);                
            }
        }
    }

    /// <summary>
    /// Holds only the shared base fields of a power port; FromObject and ToObject just copy those
    /// in each direction.
    /// </summary>
    [LogicalItemTypeSerialization("PowerPort")]
    internal class PowerPortData : BaseLogicalObjectData
    {
        internal static PowerPortData FromObject(PowerPort obj)
        {
            var dto = new PowerPortData();
            dto.GetDataFromObject(obj);
            return dto;
        }

        internal PowerPort ToObject()
        {
            var obj = new PowerPort(this.Id);
            SetDataToObject(obj);
            return obj;
        }

        internal void GetDataFromObject(PowerPort obj)
        {
            base.GetDataFromObject(obj);
        }

        internal void SetDataToObject(PowerPort obj)
        {
            base.SetDataToObject(obj);
        }
    }
}
