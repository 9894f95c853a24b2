/*
 * Base for hierarchy browsers, with a single parameterless Reload operation.
 */
namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview
{
    public interface IHierarchyBrowserViewModel
    {
        void Reload();
    }
}
