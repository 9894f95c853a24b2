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
        Obsolete
    }
}
