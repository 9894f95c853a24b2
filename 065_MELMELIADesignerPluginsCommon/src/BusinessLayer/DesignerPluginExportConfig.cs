using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using System.IO;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// Config that specifies where files should be copied to.
    /// </summary>
    internal record DesignerPluginExportConfig(string SaveAsPath) : SaveAsConfig(CreateDestination(SaveAsPath))
    {
        /// <summary>
        /// The project is saved into the folder that holds the given path.
        /// </summary>
        private static SaveProjectDestination CreateDestination(string path)
        {
            return new SaveProjectDestination(Path.GetDirectoryName(path), path, false);
        }
    }
}
