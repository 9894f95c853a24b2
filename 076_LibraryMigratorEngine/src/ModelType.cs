namespace LibraryMigrator.Engine
{
    /// <summary>
    /// Kind of model attached to a component.
    /// </summary>
    public enum ModelType
    {
        Symbol,
        Footprint,
        Simulation
    }
}
