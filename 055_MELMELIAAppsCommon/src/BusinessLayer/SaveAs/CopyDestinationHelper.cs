using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// Where a file of the project goes: under the destination folder at its place relative to the
    /// project's root folder, or straight into it when the structure is not kept; files not to be
    /// copied stay where they are.
    /// </summary>
    internal class CopyDestinationHelper : ICopyDestinationHelper
    {
        private readonly CopyDestinationConfig m_config;

        public CopyDestinationHelper(CopyDestinationConfig config)
        {
            m_config = config;
        }

        public string GetCopyDestination(MelmeliaFile fileOrDirectory)
        {
            string path = fileOrDirectory.GetAbsolutePath();
            if (m_config.InnerConfig.DontCopyFiles.Any(x => PathUtils.PathsEqual(x, path)))
            {
                return path;
            }

            SaveProjectDestination destination = m_config.InnerConfig.Destination;
            return destination.KeepStructure
                ? PathUtils.Canonicalise(Path.Combine(destination.Directory, PathUtils.MakeRelativeToDirectory(m_config.SourceRootDir, path)))
                : Path.Combine(destination.Directory, Path.GetFileName(path));
        }
    }
}
