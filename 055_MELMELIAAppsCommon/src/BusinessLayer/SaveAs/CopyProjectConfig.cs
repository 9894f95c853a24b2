/*
 * Immutable abstract settings for copying a project: destination, files to skip, and whether
 * XJEase is copied.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    public abstract record CopyProjectConfig(
        SaveProjectDestination Destination,
        DontCopyFiles DontCopyFiles,
        bool CopyXJEase)
    {
        /// <summary>
        /// Each concrete record must supply this variant; positional records also get value
        /// equality.
        /// </summary>
        public abstract CopyProjectConfig WithoutGpos();
    }
}
