namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    /// <summary> Values that represent where an external API dependency is located.</summary>
    internal enum DependencyLocation
    {
        /// <summary>
        /// Where a dependency is resolved from: the local directory, the GAC or the bin directory.
        /// </summary>
        Local,
        Gac,
        BinDir
    }
}
