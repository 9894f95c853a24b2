/*
 * Enumerates five entity kinds; Component is zero, so it is the default.
 */
namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    public enum EntityType
    {
        Component,
        Symbol,
        Footprint,
        Simulation,
        ComponentTemplate
    }
}
