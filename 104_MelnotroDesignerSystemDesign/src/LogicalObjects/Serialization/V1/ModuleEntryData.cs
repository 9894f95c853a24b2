/*
 * Saves and restores a module entry's system flag and the id of its logical connection. The
 * connection may not exist yet while entries are rebuilt, so loading does not set it. Instead it
 * records the entry and the stored connection id in a dictionary owned by the caller, and the
 * caller resolves them once connections are loaded.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
    using System.Collections.Generic;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="ModuleEntry"/>.
    /// </summary>
    [LogicalItemTypeSerialization("ModuleEntry")]
    internal class ModuleEntryData : BaseEntryData
    {
        #region Properties

        public bool IsSystem { get; set; }
        public int? LogicalConnection { get; set; }
        #endregion

        #region Conversions

        internal static ModuleEntryData FromObject(ModuleEntry obj)
        {
            var result = new ModuleEntryData();
            result.GetDataFromObject(obj);
            return result;
        }

        internal ModuleEntry ToObject(Dictionary<ModuleEntry, int> logicalConnections)
        {
            var result = new ModuleEntry(this.Id);
            this.SetDataToObject(result, logicalConnections);
            return result;
        }

        #endregion

        #region Data operations

        internal void GetDataFromObject(ModuleEntry obj)
        {
            base.GetDataFromObject(obj);
            this.IsSystem = obj.IsSystem;
            // Null when the entry has no connection, so nothing is recorded for it on load.
            this.LogicalConnection = obj.Connection?.Id;
        }

        internal void SetDataToObject(ModuleEntry obj, Dictionary<ModuleEntry, int> logicalConnections)
        {
            // Resolves to the inherited one-argument overload, because this class declares only
            // the two-argument form.
            this.SetDataToObject(obj);
            obj.IsSystem = this.IsSystem;
            // Connection is left unset on the entry; the caller assigns it later from this
            // dictionary.
            if (this.LogicalConnection.HasValue)
            {
                logicalConnections.Add(obj, this.LogicalConnection.Value);
            }
        }
        #endregion
    }
}
