/*
 * Selects simulation models for schematic components and turns each pick into a
 * ModelSelectionResult. TrySelectModel branches on the ModelSource. Design-model and part-search
 * picks are resolved to a vault item revision and read through TryGetModelSelectionResult. Local
 * and generic picks come from a library search and the integrated library manager. A path that
 * produces no result defers to the base repository.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DXP;
using Melnotro.Edp.UI;
using Melnotro.Edp.UI.Controls;
using Melnotro.Edp.UI.Helpers.SCH;
using Melnotro.Edp.UI.Wrappers.SCH;
using RT_ComponentSearch;
using RT_ContentPlugin;
using RT_IntegratedLibrary;
using Rt_EDMS;
using RT_Library;
using SimModel.DataModels.ImplementationFiles;
using SimModel.DataModels.ImplementationsData;
using SimModel.DataModels.ImplementationsData.SchImplementationsData;
using SimModel.Models;
using SimModel.Models.Parts;

namespace SimModel.Repositories.SchRepositories
{
    public class SchRepository : BaseRepository
    {
        private const string DataFileTypes = "CKT\r\nMDL";
        private const string SimModelFilePattern = ".SimModel";
        private const string IntLibExtension = ".IntLib";
        private const string ModelTypeSim = "SIM";

        public SchRepository(ImplementationData implementationData, TModelEditContext context) 
        : base(implementationData)
        {
            Context = context;
        }

        protected SchImplementationData ImplementationData => base.ImplementationData as SchImplementationData;

        /// <summary>
        /// ModelType starts at -1 and no branch changes it, so every result built here carries -1.
        /// libraryIdentifier starts as the component's current model location.
        /// </summary>
        public override ModelSelectionResult TrySelectModel(ModelSource source)
        {
            var libraryIdentifier = ImplementationData.ModelLocation;
            var modelName = string.Empty;
            var modelPath = string.Empty;
            var modelType = -1;

            if (source == ModelSource.DesignModel)
            {
                // A cancelled search or failed vault lookup goes straight to the base
                // implementation, skipping the other sources.
                if (EDP.Utils.GetComponentSearch().TrySelectModel(ModelTypeSim, out var modelIdentifier)
                    && TryGetModelSelectionResult(modelIdentifier.VaultGUID, modelIdentifier.ItemGUID,
                        modelIdentifier.RevisionGUID, out var buf, ref libraryIdentifier, ref modelName, ref modelPath, ref modelType))
                {
                    return buf;
                }

                return base.TrySelectModel(source);
            }

            if (source == ModelSource.Local || source == ModelSource.Generic)
            {
                var isGenericList = source == ModelSource.Generic;
                if (EDP.Utils.GetComponentSearch().TrySelectSimModel(libraryIdentifier, isGenericList, out var model))
                {
                    libraryIdentifier = model.LibraryPath;
                    var designItemId = model.DesignItemID;
                    var libraryManager = EDP.Utils.LoadIntegratedLibraryManager();
                    // If the manager lists SIM models for the design item, the first one (index 0)
                    // is taken along with its library path. Otherwise, a library that is not
                    // .IntLib (compared case-insensitively) is used as the model file, named after
                    // the design item. An .IntLib with no SIM model leaves the name empty.
                    if (libraryManager != null
                        && libraryManager.ModelCount(designItemId, libraryIdentifier, ModelTypeSim) > 0)
                    {
                        var libraryIdentifierKind = TLibIdentifierKind.eLibIdentifierKind_NameWithType;
                        modelName = libraryManager.ModelName(designItemId, libraryIdentifier, ModelTypeSim, 0);
                        modelPath = libraryManager.FindModelLibraryPath(libraryIdentifierKind, libraryIdentifier, designItemId, modelName, ModelTypeSim);
                    }
                    else if (!string.Equals(Path.GetExtension(libraryIdentifier), IntLibExtension, StringComparison.CurrentCultureIgnoreCase))
                    {
                        modelName = designItemId;
                        modelPath = libraryIdentifier;
                    }

                    // Both name and path must be set; otherwise control falls through to the final
                    // base call.
                    if (!string.IsNullOrEmpty(modelName) && !string.IsNullOrEmpty(modelPath))
                    {
                        return new ModelSelectionResult(true, modelName, modelType, modelPath, libraryIdentifier, null);
                    }
                }
            }

            // The plugin server must start and expose its entry instance before the dialog opens,
            // which offers only parts with simulation data.
            if (source == ModelSource.Octopart 
                && GlobalVars.Client.StartServer("Melnotro.Edp.PartSearch.Plugin")
                && Melnotro.Edp.PartSearch.Interfaces.PartSearchEntry.Instance != null)
            {
                var result = Melnotro.Edp.PartSearch.Interfaces.PartSearchEntry.Instance.ShowSelectPartWithOptionsDialog(
                    new Melnotro.Edp.PartSearch.Interfaces.Models.SelectPartOptions() { HasSimulation = true });
                if (result.IsSuccess)
                {
                    var itemGuid = "B7D15EC3-160A-466F-A46C-7801FE6295A7";
                    var revisionGuid = result.ContentVaultItemGuid;
                    // The fixed GUID is passed as the vault GUID and the returned content item
                    // GUID as the item. The null revision makes the helper use that item's last
                    // revision.
                    if (!string.IsNullOrEmpty(itemGuid) && !string.IsNullOrEmpty(revisionGuid)
                        && TryGetModelSelectionResult(itemGuid, revisionGuid, null, out var buf, ref libraryIdentifier, ref modelName, ref modelPath, ref modelType))
                    {
                        return buf;
                    }
                }
            }

            return base.TrySelectModel(source);
        }

        public override async Task<SchPartInfo> GetCurrentPartInfo(PartModel part)
        {
            return await GetCurrentPartInfo(part, ImplementationData.Component);
        }

        /// <summary>
        /// Resolves the revision, finds its cached initial files and parses the first file below
        /// that folder whose name ends in .SimModel, compared case-insensitively. Each failure
        /// returns false with EmptyResult and leaves the ref values untouched. On success,
        /// modelName is always replaced, while modelPath is replaced only when the file names a
        /// model file.
        /// </summary>
        private static bool TryGetModelSelectionResult(string vaultGuid, string itemGuid, string revisionGuid,
            out ModelSelectionResult modelSelectionResult, ref string libraryIdentifier, ref string modelName, ref string modelPath, ref int modelType)
        {
            var vault = EDP.Utils.GetVaultManager().GetInstalledVaultByGUID(vaultGuid);
            var item = string.IsNullOrEmpty(revisionGuid) ? vault.GetLastItemRevision(itemGuid) : vault.ItemRevisionByGUID(revisionGuid);
            var result = EDP.Utils.GetEDMS_VaultFileCache().GetItemRevisionCachedFilesPath(vault, item, TULB_ReleasedFileType.eULB_InitialFile);
            if (!result.GetSuccess())
            {
                modelSelectionResult = ModelSelectionResult.EmptyResult;
                return false;
            }

            var implementationFile = Directory
                .EnumerateFiles(result.GetFilePath(), "*.*", SearchOption.AllDirectories)
                .FirstOrDefault(s => s.EndsWith(SimModelFilePattern, StringComparison.InvariantCultureIgnoreCase));

            if (string.IsNullOrEmpty(implementationFile))
            {
                modelSelectionResult = ModelSelectionResult.EmptyResult;
                return false;
            }

            var simImplementationFile = new SimImplementationFile();
            if (!simImplementationFile.ImportFromIniFile(implementationFile))
            {
                modelSelectionResult = ModelSelectionResult.EmptyResult;
                return false;
            }

            if (!string.IsNullOrEmpty(simImplementationFile.ModelFilename))
            {
                // The model file name is resolved relative to the folder that holds the .SimModel
                // file.
                modelPath = Path.GetDirectoryName(implementationFile) + Path.DirectorySeparatorChar + simImplementationFile.ModelFilename;
            }
            modelName = simImplementationFile.ModelName;
            modelSelectionResult = new ModelSelectionResult(true, modelName, modelType, modelPath, libraryIdentifier, simImplementationFile);
            return true;
        }
    }
}
