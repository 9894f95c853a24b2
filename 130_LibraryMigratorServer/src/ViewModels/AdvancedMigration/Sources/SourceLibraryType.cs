/*
 * Three source-library kinds; Original, valued zero, is the default.
 */
namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources
{
    public enum SourceLibraryType
    {
        Original,
        Split,
        All
    }
}
