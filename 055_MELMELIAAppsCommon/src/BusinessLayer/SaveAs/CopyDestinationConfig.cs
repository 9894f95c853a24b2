namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// Configuration per destination for JobCopyProcess.
    /// </summary>
    /// <param name="InnerConfig">The copy config to use.</param>
    /// <param name="SourceRootDir">The root dir for the source files and dirs. Has to be the same for all dest copies in a single job.</param>
    internal record CopyDestinationConfig(CopyProjectConfig InnerConfig, string SourceRootDir) : CopyProjectConfig(InnerConfig)
    {
        public override CopyProjectConfig WithoutGpos() => this with { InnerConfig = InnerConfig.WithoutGpos() };
    }
}
