/*
 * Read-only identifiers for a schematic library component, consumed by the library helper service
 * to build preview models.
 */
namespace Melnotro.Edp.UI.Wrappers.SCH
{
    public interface ISchComponentData
    {
        string LibraryIdentifier { get; }
        string LibraryPath { get; }
        string SourceLibraryName { get; }
        string DesignItemId { get; }
        string DatabaseTableName { get; }
        string VaultGUID { get; }
        string RevisionGUID { get; }
    }
}
