/*
 * Repeats EntityType's names plus a leading Generic, so numeric values are offset by one.
 */
namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Hierarchy
{
    public enum FolderType
    {
        Generic,
        Component,
        Symbol,
        Footprint,
        Simulation,
        ComponentTemplate
    }
}
