namespace Melnotro.SystemBOM
{
    /// <summary>
    /// Member names become the serialized text, so renaming one breaks existing files.
    /// </summary>
    public enum LifecycleStatusId
    {
        Unknown,
        New,
        Production,
        NRND,
        EOL,
        Obsolete,
        // States the System BOM exporter maps the catalog's lifecycle states to.
        ActiveProduction,
        ObsoleteDiscontinued,
        UnverifiedPreferred,
        Preferred
    }
}
