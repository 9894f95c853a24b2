namespace LibraryMigrator.Engine
{
    /// <summary>
    /// Library kind a model belongs to.
    /// </summary>
    public enum ModelLibraryType
    {
        Undefined,
        Sch,
        Pcb,
        Simulation,
        // Names the callers use for all model libraries.
        Model = Undefined,
        NewUnique = Undefined
    }
}
