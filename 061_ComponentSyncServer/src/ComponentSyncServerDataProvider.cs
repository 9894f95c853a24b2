/*
 * Server data provider variant that turns off models-only migration for component synchronization.
 */
using LibraryMigrator.Engine.Services;

namespace ComponentSync.Server
{
    public class ComponentSyncServerDataProvider : ServerDataProvider
    {
        protected override bool ModelsOnlyMigration => false;
    }
}
