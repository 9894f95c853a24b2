/*
 * Kinds of item a migration handles. Each Description attribute holds the plural display label,
 * such as "Footprints" for Footprint.
 */
using System.ComponentModel;

namespace LibraryMigrator.Server.Models
{
    public enum MigrationItemType
    {
        [Description("Components")]
        Component,

        [Description("Symbols")]
        Symbol,

        [Description("Footprints")]
        Footprint,

        [Description("Simulations")]
        Simulation,
        
        [Description("Datasheets")]
        Datasheet
    }
}
