/*
 * Holds a schematic component's library and vault identifiers as plain settable strings, meeting
 * the ISchComponentData contract with no logic of its own.
 */
using Melnotro.Edp.UI.Wrappers.SCH;

namespace SimModel.Models
{
    public class ComponentData : ISchComponentData
    {
        public string LibraryIdentifier { get; set; }
        public string LibraryPath { get; set; }
        public string SourceLibraryName { get; set; }
        public string DesignItemId { get; set; }
        public string DatabaseTableName { get; set; }
        public string VaultGUID { get; set; }
        public string RevisionGUID { get; set; }
    }
}
