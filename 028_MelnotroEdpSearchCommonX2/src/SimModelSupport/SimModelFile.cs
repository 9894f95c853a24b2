/*
 * Reads a simulation model's text from a local library or from a vault revision's cached files,
 * returning an empty string when nothing is found. A local path whose extension is not .IntLib
 * (compared case-insensitively) is read directly as the model file. An .IntLib path is resolved
 * through the integrated library manager to the item's first SIM model. The vault path reads the
 * first .ckt or .mdl file among the revision's cached files.
 */
using System;
using System.IO;
using System.Linq;
using EDP;
using RT_Library;

namespace Melnotro.Edp.Search.Common.X2.SimModelSupport
{
    public class SimModelFile
    {
        private const string CktFilePattern = ".ckt";
        private const string MdlFilePattern = ".mdl";
        private const string IntLibExtension = ".IntLib";
        private const string ModelTypeSim = "SIM";

        public static string ReadLocalSimModelContent(string libraryPath, string designItemId)
        {
            string content = string.Empty;
            string resourcePath = libraryPath;
            string libraryItemID = designItemId;
            string modelName = string.Empty;
            string modelPath = string.Empty;

            // If the manager is null, the null-conditional ModelCount comparison is false, so the
            // .IntLib branch leaves content empty.
            RT_IntegratedLibrary.IIntegratedLibraryManager integratedLibraryManager = EDP.Utils.LoadIntegratedLibraryManager();

            // Project level library
            if (!string.Equals(Path.GetExtension(resourcePath), IntLibExtension, StringComparison.CurrentCultureIgnoreCase))
            {
                modelPath = resourcePath;

                if (File.Exists(modelPath))
                {
                    content = File.ReadAllText(modelPath);
                }
            }
            // Workspace integrated library
            else
            {
                if (integratedLibraryManager?.ModelCount(libraryItemID, resourcePath, ModelTypeSim) > 0)
                {
                    // Only model index 0 is read, so an item with several SIM models yields the
                    // text of the first one.
                    TLibIdentifierKind identifierKind = TLibIdentifierKind.LibIdentifierKindIDItemIndex;
                    modelName = integratedLibraryManager.ModelName(libraryItemID, resourcePath, ModelTypeSim, 0);
                    modelPath = integratedLibraryManager.FindModelLibraryPath(identifierKind, resourcePath, libraryItemID, modelName, ModelTypeSim);

                    // Existence is checked through VfsImports and the text is read through
                    // SimSupportImports, not through System.IO.
                    if (VfsImports.FileExists(modelPath))
                    {
                        content = SimSupportImports.GetModelFileText(modelPath);
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// If GetInstalledVaultByGUID returns null, the next line throws NullReferenceException;
        /// nothing here catches it.
        /// </summary>
        public static string ReadServerSimModelContent(string vaultGuid, string revisionGuid)
        {
            string content = string.Empty;
  
            var vault = EDP.Utils.GetVaultManager().GetInstalledVaultByGUID(vaultGuid);
            var revision = vault.ItemRevisionByGUID(revisionGuid);
            var filesPathResult = EDP.Utils.GetEDMS_VaultFileCache().GetItemRevisionCachedFilesPath(vault, revision, Rt_EDMS.TULB_ReleasedFileType.ulbFT_Latest);

            if (filesPathResult.GetSuccess())
            {
                // Searches every subfolder and matches extensions case-insensitively, so
                // "model.CKT" counts. The first match in enumeration order wins, and that order is
                // not defined when several model files exist.
                string modelFile = Directory.EnumerateFiles(filesPathResult.GetFilePath(), "*.*", SearchOption.AllDirectories).FirstOrDefault(s => s.EndsWith(CktFilePattern, StringComparison.InvariantCultureIgnoreCase) || s.EndsWith(MdlFilePattern, StringComparison.InvariantCultureIgnoreCase));

                if (!string.IsNullOrEmpty(modelFile))
                {
                    content = File.ReadAllText(modelFile);
                }
            }

            return content;
        }
    }
}
