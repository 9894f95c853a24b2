using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    internal static class MelmeliaFileTypeExtensions
    {
        /// <summary>
        /// XJEase code that projects can share (device code, include files and modules), which a copy
        /// may leave in place for the copied project to refer to.
        /// </summary>
        public static bool IsShareableXjeaseCodeFile(this MelmeliaFileType type)
        {
            return type == MelmeliaFileType.Device || type == MelmeliaFileType.Include || type == MelmeliaFileType.Module;
        }
    }
}
