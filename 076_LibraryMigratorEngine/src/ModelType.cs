namespace LibraryMigrator.Engine
{
    /// <summary>
    /// Kind of model attached to a component.
    /// </summary>
    public enum ModelType
    {
        Symbol,
        Footprint,
        Simulation,
        // Name the callers use for footprints.
        PCB3DLib = Footprint
    }
}
