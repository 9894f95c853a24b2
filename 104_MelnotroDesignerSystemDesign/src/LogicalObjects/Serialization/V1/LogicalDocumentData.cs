/*
 * Saves and restores a whole logical document: its unique id, modules, power ports, logical
 * connections and valid conflicts, each through its own data stub. Saving is a direct projection
 * of the document's collections. Loading has to follow references that cross collections, so it
 * adds objects in dependency order. It defers the links from module entries to connections until
 * the connections exist, and it resolves conflict targets by id only after everything else is in
 * the document.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
    using Serialization.V1.ConflictManage;
    using Serialization.V1.Connections;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="LogicalDocument"/>.
    /// </summary>
    [LogicalItemTypeSerialization("LogicalDocument")]
    internal class LogicalDocumentData : ParametrizedObjectData
    {
        #region Properties

        public string UniqueId { get; set; }
        public ModuleData[] Modules { get; set; }
        public PowerPortData[] PowerPorts { get; set; }
        public LogicalConnectionData[] Connections { get; set; }
        public ConflictBaseData[] Conflicts { get; set; }
        #endregion

        #region Conversions

        internal static LogicalDocumentData FromObject(LogicalDocument obj)
        {
            var result = new LogicalDocumentData();
            result.GetDataFromObject(obj);
            return result;
        }

        internal LogicalDocument ToObject()
        {
            var result = new LogicalDocument(this.Id);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Data operations

        protected void GetDataFromObject(LogicalDocument document)
        {
            base.GetDataFromObject(document);
            this.UniqueId = document.UniqueId;
            this.Modules = document.Modules.Select(m => ModuleData.FromObject(m)).ToArray();
            this.PowerPorts = document.PowerPorts.Select(pp => PowerPortData.FromObject(pp)).ToArray();
            this.Connections = document.Connections.Select(c => LogicalConnectionData.FromObject(c)).ToArray();
            this.Conflicts = document.Conflicts
                .Where(c => c.IsValid)
                .Select(c => ConflictBaseData.FromObject(c))
                .ToArray();
        }

        protected void SetDataToObject(LogicalDocument document)
        {
            base.SetDataToObject(document);
            document.UniqueId = this.UniqueId;
            // Module entries fill this as they are built. Each entry that had a connection records
            // that connection's id here, because the connection object does not exist yet.
            var moduleEntriesLogicalConnections = new Dictionary<ModuleEntry, int>();
            // Each collection is skipped when its array is null, so a document stored without it
            // loads with nothing added for that collection.
            if (this.Modules != null)
            {
                document.AddRange(this.Modules.Select(m => m.ToObject(moduleEntriesLogicalConnections)));
            }

            if (this.PowerPorts != null)
            {
                document.AddRange(
                    this.PowerPorts.Select(pp => pp.ToObject()));
            }

            if (this.Connections != null)
            {
                // Connections receive the document itself, so the modules and power ports added
                // above are already reachable through it.
                document.AddRange(
                    this.Connections.Select(connectionData => connectionData.ToObject(document)));
            }

            // For example, an entry stored with LogicalConnection 7 is registered as (entry, 7)
            // while modules load. Here it gets the item with id 7, cast to LogicalConnection; an
            // item of another type makes the cast throw.
            foreach (var entryConnectionIdPair in moduleEntriesLogicalConnections)
            {
                var entry = entryConnectionIdPair.Key;
                int connectionId = entryConnectionIdPair.Value;
                entry.Connection = (LogicalConnection)document.GetItemById(connectionId);
            }
            if (this.Conflicts != null)
            {
                // Conflicts are restored after all other objects so that the ids they refer to can
                // be found by GetItemById.
                Func<int, BaseLogicalObject> getObject = id => document.GetItemById(id);
                document.AddRange(this.Conflicts.Select(conflictData => conflictData.ToObject(getObject)));
            }

            // Called only after every object has been added back.
            document.SetMaxObjectId();
        }
        #endregion
    }
}
