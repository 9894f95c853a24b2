/*
 * Declares how BSDL files are copied, singly or in batches, tagged with the copy context.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using MELMELIA.IO;
using MELMELIA.BsdlLibrary;
using MELMELIA.AppsCommon;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public enum BsdlFileCopyContext
    {
        FromLibrary,
        McdImport
    }

    public interface IBsdlFileCopyController
    {
        bool CopyBsdlFile(BsdlFileCopyContext context, string sourcePath, out string destPath, string startFolder = null);
        /// <summary>
        /// Batch form: returns a success flag and hands back the destination paths as a list
        /// through out.
        /// </summary>
        bool CopyBsdlFiles(BsdlFileCopyContext context, IEnumerable<string> sourcePaths, out List<string> destPaths, string startFolder = null);
    }
}
