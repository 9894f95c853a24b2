namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    public partial record class SaveAsConfig
    {
        /// <summary>
        /// A Save As copies every project file (DontCopyFiles.None), so there is nothing to drop: the copy is the same config.
        /// </summary>
        public override CopyProjectConfig WithoutGpos() => this with { };
    }
}
